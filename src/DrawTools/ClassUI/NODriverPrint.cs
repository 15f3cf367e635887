/*
 * Declares native exports from wwGeneralDll.dll and brimeraComm.dll and adds static helpers that
 * call some of them, such as WriteToRFID, which turns a string into a hex frame for setNfcContent.
 * The remaining methods are GDI+ image steps. Gray, Threshoding and OtsuThreshold change the
 * bitmap passed in and return that same instance, while the other image methods build new bitmaps.
 * RgbToGrayScale hands a packed gray array to BuiltGrayBitmap, GTo2Bit packs pixels into bits for
 * twoBit, and OtsuThreshold picks a threshold and then calls Threshoding. FormatImage and Save
 * write files, and Save finds its codec through the static Encoders cache shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;


namespace DrawTools.ClassUI
{
    public class NODriverPrint
    {
        /// <summary>
        /// Image encoders keyed by lowercase MIME type. The Encoders getter creates and fills this
        /// on first read, and it is shared by every caller in the process.
        /// </summary>
        private static Dictionary<string, ImageCodecInfo> encoders;

        /********************网口一体化打印机************************/
        [DllImport("wwGeneralDll.dll")]
        public static extern
       int brimeraLabePrint(int type, int filecount, String path, int hd, int count, int cutmodel);

        /// <summary>
        /// 获取连接打印机的类型
        /// </summary>
        /// <returns></returns>
        [DllImport("wwGeneralDll.dll")]
        public static extern int getConnectType();

        /// <summary>
        /// 连接打印机
        /// </summary>
        /// <param name="connettype"></param>
        /// <returns></returns>
        [DllImport("wwGeneralDll.dll")]
        public static extern int OpenPortW(int connettype);
        [DllImport("wwGeneralDll.dll")]
        public static extern int ClosePort();
        /// <summary>
        /// 获取打印机分辨率
        /// </summary>
        /// <param name="connType"></param>
        /// <returns></returns>
        [DllImport("wwGeneralDll.dll")]
        public static extern int getDots(int connType);

        /// <summary>
        /// 参数是字符串
        /// </summary>
        /// <param name="rfidString"></param>
        /// <returns></returns>
        [DllImport("wwGeneralDll.dll")]
        public static extern int setNfcContent(String rfidString);
        [DllImport("brimeraComm.dll")]
        public static extern int setP1200Blackness(uint blackness);
        [DllImport("wwGeneralDll.dll")]
        public static extern int setCutterDeviation(Int32 cutterDeviation);

        /**
         * 设置脉冲偏移（1.打印黑标偏纸1,2.打印跳纸1.3.黑标纸检测数据）
         */
        [DllImport("wwGeneralDll.dll")]
        public static extern int setLableOfGapOrBlack(Int32 testMode);

        [DllImport("wwGeneralDll.dll")]
        public static extern int setCurrentInd(Int32 pageIndex);

        /// <summary>
        /// Sends setNfcContent the frame "01", then one length byte, then the data bytes, all
        /// written as hex text. Null or empty input sends nothing.
        /// </summary>
        public static void WriteToRFID(string rfidString)
        {
            if (string.IsNullOrEmpty(rfidString))
                return;

            string hexStr = string.Empty;
            int asciicode;
            char[] charContent = rfidString.ToCharArray();

            // Each char adds its UTF-16 code in hex, left-padded to an even number of digits, so
            // 'A' adds "41" and a char above 0xFF adds two bytes.
            foreach (char c in charContent)
            {
                // The check runs before a char is added, so collection stops once 128 or more
                // bytes are present; a last char above 0xFF can push the total to 129.
                if (hexStr.Length / 2 >= 128)
                    break;

                asciicode = Convert.ToInt32(c);
                string temp = string.Format("{0:X}", asciicode);
                if (temp.Length % 2 > 0)
                    temp = "0" + temp;

                hexStr += temp;
            }

            // Adds a zero byte when the byte count is odd, so "ABC" sends 414243 followed by 00.
            if (hexStr.Length / 2 % 2 > 0)
                hexStr += "00";

            // The length counts bytes after padding. For "ABC" that is 4, formatted "4" and padded
            // to "04", giving the frame "010441424300".
            string ts = string.Format("{0:X}", hexStr.Length / 2);

            if (ts.Length % 2 > 0)
                ts = "0" + ts;

            setNfcContent("01" + ts + hexStr);
        }

        /// <summary>
        /// 设置打印浓度
        /// </summary>
        /// <param name="blackness"></param>
        public static void SetPrinterBlackness(uint blackness)
        {
            // Only a connect type of 1000 or more reaches setP1200Blackness; lower values return
            // without any native call.
            Int32 connType = getConnectType();
            if (connType < 1000)
            {
                return;
            }
            setP1200Blackness(blackness);
        }

        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="str"></param>
        public static void LogWrite(string str)
        {
            // Appends one line to log.txt in the application start folder, creating the file first
            // when it is absent.
            string filepath = Path.Combine(Application.StartupPath, "log.txt");
            if (!File.Exists(filepath))
            {
                // The handle from File.Create is disposed at once so it does not hold the file
                // open when the StreamWriter opens it for appending.
                File.Create(filepath).Dispose();
            }
            using (StreamWriter sw = new StreamWriter(filepath, true))
            {
                sw.WriteLine(str);
            }
        }

        #region 颜色转换

        /// <summary>
        /// 将带透明的Bitmap图像转换为不透明图像，白色或透明像素转为白色
        /// </summary>
        /// <param name="img">原图Bitmap</param>
        /// <returns></returns>
        public static Bitmap ConvertToNoAlpha(Bitmap img)
        {
            // Returns a new bitmap of the same size and only reads the source; a null source gives
            // null.
            if (img == null) return null;
            int height = img.Height;
            int width = img.Width;
            Bitmap img2 = new Bitmap(width, height);
            LockBitmap lockimg1 = new LockBitmap(img);
            LockBitmap lockimg2 = new LockBitmap(img2);

            lockimg1.LockBits();
            lockimg2.LockBits();
            // This starting value is replaced for every pixel before it is used.
            Int32 a = unchecked((Int32)0xff000000);

            // Here x runs over columns and y over rows, so GetPixel(x, y) reads column x, row y.
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Color color = lockimg1.GetPixel(x, y);
                    Int32 argb = color.ToArgb();
                    // int.Parse of "FF000000" as hex gives a negative int, and the arithmetic
                    // shift keeps the sign, so a is -1 for alpha 255. Shifting it back left by 24
                    // restores the top byte, so the rebuilt argb equals the original.
                    a = (argb & (int.Parse("FF000000", NumberStyles.HexNumber))) >> 24;

                    int r = (argb & ((int.Parse("00FF0000", NumberStyles.HexNumber)))) >> 16;
                    int g = (argb & ((int.Parse("0000FF00", NumberStyles.HexNumber)))) >> 8;
                    int b = argb & int.Parse("000000FF", NumberStyles.HexNumber);

                    argb = ((a << 24) | (r << 16) | (g << 8) | b);


                    // Only opaque white (-1) and the all-zero value (fully transparent black)
                    // become white. Any other pixel, including a partly transparent coloured one,
                    // keeps its RGB and gets alpha 255.
                    if (argb == -1 || argb == 0)  //白色或者透明
                    {
                        lockimg2.SetPixel(x, y, Color.FromArgb(255, 255, 255, 255));
                    }
                    else//其他颜色
                    {
                        a = unchecked((Int32)0xFF000000);
                        argb = a | (r << 16) | (g << 8) | b;
                        lockimg2.SetPixel(x, y, Color.FromArgb(argb));
                    }

                }
            }
            lockimg1.UnlockBits();
            lockimg2.UnlockBits();
            return img2;
        }
        //灰度处理
        public unsafe static Bitmap OtsuThreshold(Bitmap b)
        {
            // Picks a threshold from a 256-bin histogram, then binarises the same bitmap in place
            // through Threshoding and returns that instance.
            int w = b.Width;
            int h = b.Height;
            byte threshold = 0;

            int[] histogram = new int[256];
            int pixelTotal = 0;
            int pixelForeGround = 0;
            int pixelBackGround = 0;
            double bestVariance;
            double sum = 0;
            double sumBackGround = 0;
            double sumForeGround, avg1, avg2, variance;

            BitmapData data = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte* pr = (byte*)(void*)data.Scan0;
            // Padding bytes at the end of each scan line, skipped after every row; with 32bpp it
            // is normally 0.
            int offset = data.Stride - w * 4;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    // In 32bppArgb memory each pixel is stored as B, G, R, A, so the histogram
                    // counts the first byte, the blue channel.
                    histogram[pr[0]]++;
                    pr += 4;
                }
                pr += offset;
            }

            // Unlocking before the search releases the bits; Threshoding locks the bitmap again
            // itself.
            b.UnlockBits(data);

            for (int i = 0; i < 256; i++)
            {
                sum += i * histogram[i];
                pixelTotal += histogram[i];
            }
            bestVariance = -1;
            // For each split i, values 0..i form one class and the rest the other. Because the
            // overall mean is fixed, maximising wB*mB^2 + wF*mF^2 picks the same split as
            // maximising the between-class variance.
            for (int i = 0; i < 256; i++)
            {
                pixelBackGround += histogram[i];
                pixelForeGround = pixelTotal - pixelBackGround;

                // The loop ends once the upper class is empty, so an image holding a single value
                // keeps threshold 0.
                if (pixelForeGround == 0)
                {
                    break;
                }

                sumBackGround += i * histogram[i];
                sumForeGround = sum - sumBackGround;

                // While the lower class is still empty this is 0/0 = NaN. NaN never compares
                // greater than bestVariance, so such splits are never chosen.
                avg1 = sumBackGround / pixelBackGround;
                avg2 = sumForeGround / pixelForeGround;
                variance = pixelBackGround * avg1 * avg1 + pixelForeGround * avg2 * avg2;

                if (variance > bestVariance)
                {
                    bestVariance = variance;
                    threshold = (byte)i;
                }
            }

            return Threshoding(b, threshold);
        }
        /// <summary>
        /// 二值化
        /// </summary>
        /// <param name="b"></param>
        /// <param name="threshold"></param>
        /// <returns></returns>
        public unsafe static Bitmap Threshoding(Bitmap b, byte threshold)
        {
            // Changes b in place and returns the same instance. Each pixel's B, G and R become all
            // 255 or all 0, and alpha bytes are left as they are.
            int w = b.Width;
            int h = b.Height;

            BitmapData data = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte* pr = (byte*)(void*)data.Scan0;
            int offset = data.Stride - w * 4;

            byte R, G, B, K;

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    R = (pr + 2)[0];
                    G = (pr + 1)[0];
                    B = pr[0];
                    // The weights sum to 65536, so the shift by 16 gives about 0.299R + 0.587G +
                    // 0.114B; white (255,255,255) gives exactly 255.
                    K = (byte)((R * 19595 + G * 38469 + B * 7472) >> 16);

                    // A luma equal to the threshold counts as white, so threshold 0 turns every
                    // pixel white.
                    if (K >= threshold)
                    {
                        pr[0] = (pr + 1)[0] = (pr + 2)[0] = 255;
                    }
                    else
                    {
                        pr[0] = (pr + 1)[0] = (pr + 2)[0] = 0;
                    }
                    pr += 4;
                }
                pr += offset;
            }
            b.UnlockBits(data);
            return b;
        }
        /// <summary>
        /// Converts in place to gray with the usual luma weights, reading pixels as 24bpp B, G, R
        /// triples, and returns the same instance.
        /// </summary>
        public unsafe static Bitmap Gray(Bitmap b)
        {
            BitmapData sourceData = b.LockBits(new Rectangle
                (0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int stride = sourceData.Stride;
            IntPtr snap = sourceData.Scan0;
            byte* sourcePointer = (byte*)(void*)snap;
            // Bytes between a row's last pixel and the next scan line. For example, width 5 gives
            // 15 pixel bytes in a 16-byte stride, so offset is 1.
            int offset = stride - b.Width * 3;
            byte blue;
            byte green;
            byte red;
            for (int y = 0; y < b.Height; ++y)
            {
                for (int x = 0; x < b.Width; ++x)
                {
                    blue = *(sourcePointer);
                    green = *(sourcePointer + 1);
                    red = *(sourcePointer + 2);
                    *(sourcePointer) = *(sourcePointer + 1) = *(sourcePointer + 2) = (byte)(0.299 * red + 0.587 * green + 0.114 * blue);//通用公式的灰度值
                    sourcePointer += 3;
                }
                sourcePointer += offset;
            }
            b.UnlockBits(sourceData);
            return b;
        }

        /// <summary>
        /// Applies a 3x3 sharpening kernel (centre 9, neighbours -1) into a new bitmap; the
        /// one-pixel border of the source is never read as a centre, so that border of the result
        /// stays unset.
        /// </summary>
        public static Bitmap SharpenImage(Bitmap bmp)
        {
            // Writes to a new bitmap and reads the source only through lockimg1.
            int height = bmp.Height;
            int width = bmp.Width;

            Bitmap img2 = new Bitmap(width, height);
            LockBitmap lockimg1 = new LockBitmap(bmp);
            LockBitmap lockimg2 = new LockBitmap(img2);

            lockimg1.LockBits();
            lockimg2.LockBits();

            Color pixel;
            // The 3x3 kernel is stored row by row, matching the dy-outer, dx-inner loop. Its
            // weights sum to 1, so a flat area is unchanged: 9*100 - 8*100 = 100.
            int[] templates = new int[] { -1, -1, -1, -1, 9, -1, -1, -1, -1 };
            for (int x = 1; x < width - 1; x++)
            {
                for (int y = 1; y < height - 1; y++)
                {
                    int r = 0;
                    int g = 0;
                    int b = 0;
                    int Index = 0;
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        for (int dx = -1; dx <= 1; dx++)
                        {
                            pixel = lockimg1.GetPixel(x + dx, y + dy);
                            r += pixel.R * templates[Index];
                            g += pixel.G * templates[Index];
                            b += pixel.B * templates[Index];
                            Index++;
                        }
                    }

                    // Edges can push sums out of 0..255. A 255 pixel among 0 neighbours gives
                    // 2295, clamped to 255; the reverse case gives -2040, clamped to 0.
                    r = r > 255 ? 255 : r;
                    r = r < 0 ? 0 : r;
                    g = g > 255 ? 255 : g;
                    g = g < 0 ? 0 : g;
                    b = b > 255 ? 255 : b;
                    b = b < 0 ? 0 : b;

                    lockimg2.SetPixel(x, y, Color.FromArgb(r, g, b));
                }
            }

            lockimg1.UnlockBits();
            lockimg2.UnlockBits();

            return img2;
        }
        /// <summary>
        /// 将图像转换为灰度模式，获取RGB图像模式下的每个像素的RGB值，并计算出灰度值，再次存储到Bitmap对象中
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static Bitmap RgbToGrayScale(Bitmap original)
        {
            // Reads the source through a 24bpp lock and builds a packed width*height array of gray
            // values. BuiltGrayBitmap turns that array into a new 8bpp result; null gives null.
            if (original == null)
            {
                return null;
            }

            Rectangle lockArea = new Rectangle(0, 0, original.Width, original.Height);
            BitmapData bitmapData = original.LockBits(lockArea, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            int width = bitmapData.Width;
            int height = bitmapData.Height;
            int stride = bitmapData.Stride;//扫描线的宽度
            int offset = stride - width * 3;
            IntPtr intPtr = bitmapData.Scan0;
            // The copy covers whole scan lines including padding, so offset is skipped at each row
            // end to keep index on pixel bytes.
            int pixelCount = stride * height;
            int index = 0;
            int index2 = 0;

            //像素数据
            byte[] rgbValues = new byte[pixelCount];
            Marshal.Copy(intPtr, rgbValues, 0, pixelCount);

            //灰度值数据
            byte[] rawValues = new byte[width * height];
            byte b, g, r, gray;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    b = rgbValues[index];
                    g = rgbValues[index + 1];
                    r = rgbValues[index + 2];
                    gray = (byte)(0.299 * r + 0.587 * g + 0.114 * b);
                    rawValues[index2] = gray;
                    index = index + 3;
                    index2 = index2 + 1;
                }
                index = index + offset;
            }

            //Copy the RGB values back to the bitmap
            Marshal.Copy(rgbValues, 0, intPtr, pixelCount);

            //Unlock the bits.
            original.UnlockBits(bitmapData);

            //创建灰度位图
            Bitmap bitmap = BuiltGrayBitmap(rawValues, width, height);
            return bitmap;
        }

        /// <summary>
        /// 对传入的图像矩阵进行灰度处理，并构造一幅灰度Bitmap图像
        /// </summary>
        /// <remarks>将原始强度值数组转换为强度位图</remarks>
        /// <param name="rawValues">原始强度值数组</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>强度位图</returns>
        private static Bitmap BuiltGrayBitmap(byte[] rawValues, int width, int height)
        {
            // The target's rows are padded to its stride while rawValues rows are not, so each row
            // is copied separately.
            Bitmap newBitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

            //锁定Bitmap在内存中的区域,并返回BitmapData
            BitmapData newBitmapData = newBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            // An 8bpp stride is rounded up to a multiple of 4 bytes. Width 5 gives stride 8, so 3
            // padding bytes are skipped after each row.
            int offset = newBitmapData.Stride - newBitmapData.Width;
            IntPtr newBitmapPtr = newBitmapData.Scan0;
            int pixelTotal = newBitmapData.Stride * newBitmapData.Height;
            byte[] grayValues = new byte[pixelTotal];

            int index = 0;
            int index2 = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    grayValues[index2++] = rawValues[index++];
                }
                index2 += offset;
            }
            Marshal.Copy(grayValues, 0, newBitmapPtr, pixelTotal);

            //解锁Bitmap
            newBitmap.UnlockBits(newBitmapData);

            //创建并设置灰度调色板
            ColorPalette grayPalette;
            // ColorPalette has no public constructor, so the palette is taken from a temporary
            // 8bpp bitmap and then edited.
            using (Bitmap tempBitmap = new Bitmap(1, 1, PixelFormat.Format8bppIndexed))
            {
                grayPalette = tempBitmap.Palette;
            }

            // Entry i becomes (i,i,i), so each stored byte displays as that gray level.
            for (int i = 0; i < 256; i++)
                grayPalette.Entries[i] = Color.FromArgb(i, i, i);

            // Image.Palette returns a copy, so the edited palette takes effect only once it is
            // assigned back.
            newBitmap.Palette = grayPalette;

            return newBitmap;
        }

        /// <summary>
        /// Builds a new 1bpp bitmap from an 8bpp image; a null source gives null. A raw byte above
        /// 100 becomes bit 1 and any other byte becomes 0, packed with the most significant bit
        /// first and handed to twoBit. For a bitmap from BuiltGrayBitmap that raw byte is the gray
        /// level.
        /// </summary>
        public static Bitmap GTo2Bit(Bitmap bmp)
        {
            if (bmp == null)
            {
                return null;
            }
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData bitmapData = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
            int rowBytes;//个字节
            int rowPadding = 0;
            int scanWidth = bitmapData.Width;
            int height = bitmapData.Height;
            int stride = bitmapData.Stride;//扫描线的宽度
            int offset = stride - scanWidth;
            IntPtr intPtr = bitmapData.Scan0;
            int pixelCount = stride * height;

            // rowBytes is the bytes per output row, rounded to a multiple of 4; for width 100, 12
            // + (4 - 0) = 16 bytes, and rowPadding = 4 padding bytes.
            if (scanWidth % 32 == 0)
            {
                rowBytes = scanWidth / 8;
            }
            else
            {
                rowBytes = scanWidth / 8 + (4 - scanWidth / 8 % 4);
                if (scanWidth % 8 != 0)
                {
                    rowPadding = rowBytes - scanWidth / 8;
                }
                else
                {
                    rowPadding = rowBytes - scanWidth / 8;
                }
            }

            int index = 0;
            int index2 = 0;



            //像素数据
            byte[] rgbValues = new byte[pixelCount];
            Marshal.Copy(intPtr, rgbValues, 0, pixelCount);

            //灰度值数据
            byte[] rawValues = new byte[rowBytes * height];
            byte gray;
            int temp = 0;

            for (int y = 0; y < height; y++)
            {
                int x;
                for (x = 0; x < scanWidth; x++)
                {
                    // These guards stop the loops at the end of either buffer.
                    if (index >= rgbValues.Length)
                        break;
                    gray = rgbValues[index];

                    // Bits enter from the right, so after eight pixels the first one sits in the
                    // top bit. Pixels 200 then 50 put 1 and then 0 into the two highest of the
                    // eight.
                    temp = temp << 1 | (gray > 100 ? 1 : 0);   //尽量往下低。


                    if (index2 >= rawValues.Length)
                        break;
                    // Every eighth pixel of a row completes a byte; temp is stored and restarted.
                    if (x % 8 == 7)
                    {
                        rawValues[index2] = (byte)temp;
                        index2++;

                        temp = 0;

                    }
                    index++;
                }

                if (index2 >= rawValues.Length)
                    break;
                // A partial last byte is shifted so its bits sit at the top. For width 100, x%8 is
                // 4, so temp shifts left by 4 and is stored at row byte 12. index2 stays at 12,
                // and rowPadding 4 then moves it to 16, the start of the next row.
                int temp2 = x % 8;
                if (temp2 != 0)
                {
                    temp <<= (8 - temp2);
                    rawValues[index2] = (byte)temp;
                }

                index = index + offset;
                index2 = index2 + rowPadding;

            }

            //Copy the RGB values back to the bitmap
            Marshal.Copy(rgbValues, 0, intPtr, pixelCount);

            //Unlock the bits.
            bmp.UnlockBits(bitmapData);

            //创建灰度位图
            Bitmap bitmap = twoBit(rawValues, scanWidth, height);
            return bitmap;
        }

        /// <summary>
        /// 对传入的图像矩阵构造一幅单色Bitmap图像
        /// </summary>
        /// <remarks>将原始强度值数组转换为强度位图</remarks>
        /// <param name="rawValues">原始强度值数组</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns>强度位图</returns>
        private static Bitmap twoBit(byte[] rawValues, int width, int height)
        {
            // Copies packed rows into a new 1bpp bitmap.
            Bitmap newBitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);

            //锁定Bitmap在内存中的区域,并返回BitmapData
            BitmapData newBitmapData = newBitmap.LockBits(
                new Rectangle(0, 0, width, height),
                ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            // One index serves both arrays, so each rawValues row must be exactly Stride bytes
            // long. GTo2Bit's rowBytes equals the 1bpp stride; for width 100 both are 16.
            int offset =
                newBitmapData.Stride - (newBitmapData.Width + 7) / 8;
            IntPtr newBitmapPtr = newBitmapData.Scan0;
            int pixelTotal = newBitmapData.Stride * newBitmapData.Height;
            byte[] grayValues = new byte[pixelTotal];

            int index = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < (newBitmapData.Width + 7) / 8; x++)
                {
                    grayValues[index] = rawValues[index];
                    index++;
                }
                index += offset;
            }

            Marshal.Copy(grayValues, 0, newBitmapPtr, pixelTotal);

            //解锁Bitmap
            newBitmap.UnlockBits(newBitmapData);

            //创建并设置灰度调色板
            ColorPalette grayPalette;
            using (Bitmap tempBitmap = new Bitmap(1, 1, PixelFormat.Format1bppIndexed))
            {
                grayPalette = tempBitmap.Palette;
            }

            // The step of 254 ends the loop after i = 0, so only entry 0 is set to black and entry
            // 1 keeps the value from the temporary 1bpp bitmap.
            for (int i = 0; i < 2; i = i + 254)
                grayPalette.Entries[i] = Color.FromArgb(i, i, i);

            newBitmap.Palette = grayPalette;

            return newBitmap;
        }

        /// <summary>
        /// Saves a 1bpp BMP in which a pixel is white when B + G + R exceeds 500.
        /// </summary>
        public static void FormatImage(Bitmap pimage, String path)
        {
            Bitmap bitmap = null;

            // Other formats are drawn onto a 32bppArgb copy at the source resolution so the loop
            // below can count four bytes per pixel. Only that copy is disposed at the end; the
            // caller's bitmap never is.
            if (pimage.PixelFormat != PixelFormat.Format32bppArgb)
            {
                bitmap = new Bitmap(pimage.Width, pimage.Height,
                PixelFormat.Format32bppArgb);
                bitmap.SetResolution(pimage.HorizontalResolution, pimage.VerticalResolution);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.DrawImageUnscaled(pimage, 0, 0);
                }
            }
            else
                bitmap = pimage;
            BitmapData bitmapData = bitmap.LockBits(
            new Rectangle(0, 0, bitmap.Width, bitmap.Height),
            ImageLockMode.ReadOnly,
            PixelFormat.Format32bppArgb);
            // The pixels are copied out and the lock is released before the target is written. The
            // Stride kept in bitmapData is still read in the row loop.
            int pixelCount = bitmapData.Stride * bitmapData.Height;
            byte[] rawValues = new byte[pixelCount];
            Marshal.Copy(bitmapData.Scan0, rawValues, 0, pixelCount);
            bitmap.UnlockBits(bitmapData);
            Bitmap b = new Bitmap(bitmap.Width,
            bitmap.Height, PixelFormat.Format1bppIndexed);
            BitmapData b_data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
            ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            int pixelCount2 = b_data.Stride * b_data.Height;
            byte[] b_rawValues = new byte[pixelCount2];
            //原图像一行的位置
            int i = 0;
            //目标图像一行的位置
            int ii = 0;
            //灰度门限
            int gray = 500;
            int RGB = 0;
            byte maskByte = 0;
            byte maskBit = 128;
            int height = bitmap.Height;
            int width = bitmap.Width;
            for (int j = 0; j < height; j++)
            {
                // Each row starts from its own stride offset in both buffers, so padding in either
                // one needs no tracking.
                i = j * bitmapData.Stride;
                ii = j * b_data.Stride;
                maskByte = 0;
                maskBit = 128;
                for (int jj = 0; jj < width; jj++)
                {
                    // Offsets +0..+2 are B, G and R in B, G, R, A order; alpha is not counted.
                    RGB = rawValues[i] + rawValues[i + 1] + rawValues[i + 2];

                    // For example, (200,200,200) sums to 600 and sets the bit, while (128,128,128)
                    // sums to 384 and leaves it 0.
                    if (RGB > gray)
                    {
                        maskByte += (byte)maskBit;
                    }
                    // maskBit walks from 128 down to 1; after the eighth pixel the byte is stored
                    // and a new one starts.
                    if (maskBit == 1)
                    {
                        b_rawValues[ii] = maskByte;
                        ii++;
                        maskByte = 0;
                        maskBit = 128;
                    }
                    else
                    {
                        maskBit >>= 1;
                    }
                    i += 4;
                }
                // When the width is not a multiple of 8, the partial byte is stored with its bits
                // already at the top.
                if (maskBit != 128)
                {
                    b_rawValues[ii] = maskByte;
                }
            }
            Marshal.Copy(b_rawValues, 0,
            b_data.Scan0, pixelCount2);
            b.UnlockBits(b_data);
            if (bitmap != pimage)
                bitmap.Dispose();
            b.Save(path, ImageFormat.Bmp);
            b.Dispose();
        }

        /// <summary>
        /// Fits the image inside maxWidth by maxHeight while keeping its aspect ratio. It writes
        /// the file with the "image/bmp" encoder and the given quality, then returns a bitmap
        /// loaded from that file.
        /// </summary>
        public static Bitmap Save(Bitmap image, Int32 maxWidth, Int32 maxHeight, Int32 quality, String filePath)
        {
            var sourceWidth = image.Width;
            var sourceHeight = image.Height;

            var nPercentW = (Single)maxWidth / sourceWidth;
            var nPercentH = (Single)maxHeight / sourceHeight;
            // The smaller ratio wins: 400x200 into 200x200 gives 0.5 and 1.0, so 0.5 and a 200x100
            // result. A source smaller than the box is enlarged, since both ratios then exceed 1.
            var percent = Math.Min(nPercentW, nPercentH);

            var destWidth = (Int32)(sourceWidth * percent);
            var destHeight = (Int32)(sourceHeight * percent);

            var newImage = new Bitmap(destWidth, destHeight, PixelFormat.Format24bppRgb);
            using (var graphics = Graphics.FromImage(newImage))
            {
                // Clearing to white first means transparent areas of the source come out white in
                // the 24bpp result.
                graphics.Clear(Color.White);
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(image, 0, 0, destWidth, destHeight);
            }

            // Looked up in the shared Encoders cache; the result is null when no encoder has this
            // MIME type.
            var codec = GetEncoderInfo("image/bmp");
            var encoderParam = System.Drawing.Imaging.Encoder.Quality;
            using (var encoderParams = new EncoderParameters(1))
            using (var encoderParam1 = new EncoderParameter(encoderParam, (long)quality))
            {
                encoderParams.Param[0] = encoderParam1;
                newImage.Save(filePath, codec, encoderParams);
                newImage.Dispose();
                // A Bitmap built from a file name keeps that file open until it is disposed. The
                // caller owns the returned bitmap and must dispose it before the file can be
                // rewritten.
                return new Bitmap(filePath);
            }
        }

        /// <summary>
        /// 获取所有的编码器列表
        /// </summary>
        public static Dictionary<string, ImageCodecInfo> Encoders
        {
            // The dictionary is refilled whenever it is empty. Add throws if two encoders report
            // the same lowercase MIME type.
            get
            {
                if (encoders == null)
                {
                    encoders = new Dictionary<string, ImageCodecInfo>();
                }
                if (encoders.Count == 0)
                {
                    // get all the codecs
                    foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                    {
                        encoders.Add(codec.MimeType.ToLower(), codec);
                    }
                }
                return encoders;
            }
        }

        /// <summary>
        /// 返回给定图像格式的编码器
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static ImageCodecInfo GetEncoderInfo(string format)
        {
            // Both sides are lowercased, so the lookup ignores case; an unknown type returns null.
            string lookupKey = format.ToLower();
            ImageCodecInfo match = null;
            if (Encoders.ContainsKey(lookupKey))
            {
                match = Encoders[lookupKey];
            }
            return match;
        }

        #endregion
    }
}
