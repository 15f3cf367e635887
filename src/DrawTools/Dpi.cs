/*
 * Converts lengths between millimetres, inches and dots, using the resolution a Graphics reports
 * for a temporary 100x100 bitmap. GetDPI and GetDPI_Float read that resolution. Each DPI-based
 * conversion calls GetDPI again, creating and disposing a bitmap every time, so no state is shared
 * between calls. Some variants use fixed resolutions of 180, 203, 300 or 288 dots per inch
 * instead, and results are rounded to whole dots or two decimals.
 */
using System;
using System.Drawing;

namespace DrawTools
{
    static class Dpi
    {
        /// <summary>
        /// 取的DPI数组
        /// </summary>
        public static int[] GetDPI()
        {
            int dpiX = 96;
            int dpiY = 96;
            Graphics gcScreen;
            // The bitmap only exists to obtain a Graphics, whose DpiX and DpiY supply the
            // resolution.
            Bitmap bmpTest = new Bitmap(100, 100);
            gcScreen = Graphics.FromImage(bmpTest);
            // The cast truncates a fractional resolution, so 119.8 becomes 119.
            dpiX = (int)gcScreen.DpiX;
            dpiY = (int)gcScreen.DpiY;
            // The Graphics is disposed before the bitmap it was created from.
            gcScreen.Dispose();
            bmpTest.Dispose();
            return new int[2] { dpiX, dpiY };
        }

        /// <summary>
        /// 取的DPI数组
        /// </summary>
        public static float[] GetDPI_Float()
        {
            float dpiX = 96;
            float dpiY = 96;
            Graphics gcScreen;
            Bitmap bmpTest = new Bitmap(100, 100);
            gcScreen = Graphics.FromImage(bmpTest);
            dpiX = gcScreen.DpiX;
            dpiY = gcScreen.DpiY;
            gcScreen.Dispose();
            bmpTest.Dispose();
            return new float[2] { dpiX, dpiY };
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDX(float x)
        {
            // Zero returns at once without creating a bitmap; negative millimetres pass through
            // and give negative dots.
            if(x==0)
            {
                return 0;
            }

            // Millimetres times dots per inch over 25.4 mm per inch: 10 mm at 96 dpi gives 960 /
            // 25.4 = 37.795, which rounds to 38. Math.Round's default sends exact midpoints to the
            // even neighbour.
            return (int)Math.Round(x * GetDPI()[0] / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDY(float y)
        {
            if (y == 0)
            {
                return 0;
            }
            // Uses the vertical resolution at index 1.
            return (int)Math.Round(y * GetDPI()[1] / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDX180(float x)
        {
            if (x == 0)
            {
                return 0;
            }

            // At 180 dpi, 10 mm gives 1800 / 25.4 = 70.87, which rounds to 71.
            return (int)Math.Round(x * 180 / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDX203(float x)
        {
            if (x == 0)
            {
                return 0;
            }

            // At 203 dpi, 10 mm gives 79.92, which rounds to 80.
            return (int)Math.Round(x * 203 / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDX300(float x)
        {
            if (x == 0)
            {
                return 0;
            }

            // At 300 dpi, 10 mm gives 118.11, which rounds to 118.
            return (int)Math.Round(x * 300 / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点
        /// </summary>
        public static int MToDX288(float x)
        {
            if (x == 0)
            {
                return 0;
            }

            // At 288 dpi, 10 mm gives 113.39, which rounds to 113.
            return (int)Math.Round(x * 288 / 25.4, 0);
        }

        /// <summary>
        /// 公制毫米转换为dot点 float
        /// </summary>
        public static float MToDX_Float(float x)
        {
            if (x == 0)
            {
                return 0;
            }

            // Keeps two decimals but multiplies by the integer DPI from GetDPI: 10 mm at 96 dpi
            // gives 37.8.
            return (float)Math.Round(x * GetDPI()[0] / 25.4, 2);
        }

        /// <summary>
        /// 公制毫米转换为dot点 float
        /// </summary>
        public static float MToDY_Float(float y)
        {
            if (y == 0)
            {
                return 0;
            }

            return (float)Math.Round(y * GetDPI()[1] / 25.4, 2);
        }

        /// <summary>
        /// 英寸转换为dot点
        /// </summary>
        public static float InchToDX(float x)
        {
            if (x == 0)
            {
                return 0;
            }
            // Inches times dots per inch: 2.5 in at 96 dpi gives 240.
            return (float)Math.Round((x * GetDPI()[0]), 2);
        }
        /// <summary>
        /// 英寸转换为dot点
        /// </summary>
        public static float InchToDY(float y)
        {
            if (y == 0)
            {
                return 0;
            }
            return (float)Math.Round((y * GetDPI()[1]), 2);
        }

        /// <summary>
        /// dot转换为mm
        /// </summary>
        public static float DToMX(float x)
        {
            if (x == 0)
            {
                return 0;
            }
            // Reverses MToDX, but rounding means a round trip drifts: 38 dots at 96 dpi give 10.05
            // mm, not 10.
            return (float)Math.Round((x * 25.4 / GetDPI()[0]), 2);
        }
        /// <summary>
        /// dot转换为mm
        /// </summary>
        public static float DToMY(float y)
        {
            if (y == 0)
            {
                return 0;
            }
            return (float)Math.Round((y * 25.4 / GetDPI()[1]), 2);
        }

        /// <summary>
        /// dot转换为inch
        /// </summary>
        public static float DToInchX(float x)
        {
            if (x == 0)
            {
                return 0;
            }
            // 100 dots at 96 dpi give 1.0417, which rounds to 1.04 in.
            return (float)Math.Round((x / GetDPI()[0]), 2);
        }
        /// <summary>
        /// dot转换为inch
        /// </summary>
        public static float DToInchY(float y)
        {
            if (y == 0)
            {
                return 0;
            }
            return (float)Math.Round((y  / GetDPI()[1]), 2);
        }

        /// <summary>
        /// 公英转换
        /// </summary>
        public static double MMToYC(float mm)
        {
            // Unlike the other methods, midpoints round away from zero; 25.4 mm gives 1.00, and
            // zero needs no special case.
            return Math.Round(mm / 25.4, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 英公转换
        /// </summary>
        public static double YCToMM(float yc)
        {
            // 1.5 in gives 38.1 mm.
            return Math.Round(yc * 25.4, 2, MidpointRounding.AwayFromZero);
        }
    }
}
