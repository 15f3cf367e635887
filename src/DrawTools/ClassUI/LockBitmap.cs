/*
 * Copies a bitmap's pixels into an int array for fast reads and writes, and copies them back on
 * unlock. LockBits must run before GetPixel or SetPixel, and UnlockBits must follow for the
 * changes to reach the bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DrawTools.ClassUI
{
    /// <summary>
    /// 锁定位图后按像素快速读写（32位ARGB），解锁时写回
    /// </summary>
    public class LockBitmap
    {
        private readonly Bitmap source;
        private BitmapData data;
        private int[] pixels;

        public LockBitmap(Bitmap source)
        {
            this.source = source;
        }

        public int Width { get { return source.Width; } }

        public int Height { get { return source.Height; } }

        public void LockBits()
        {
            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            data = source.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            pixels = new int[source.Width * source.Height];
            for (int y = 0; y < source.Height; y++)
            {
                // Pixels are copied one row at a time, stepping by Stride, so any padding at the
                // end of a row never enters the array.
                Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * source.Width, source.Width);
            }
        }

        public void UnlockBits()
        {
            for (int y = 0; y < source.Height; y++)
            {
                Marshal.Copy(pixels, y * source.Width, data.Scan0 + y * data.Stride, source.Width);
            }
            source.UnlockBits(data);
            data = null;
        }

        public Color GetPixel(int x, int y)
        {
            // The index is row-major: in a 100-pixel-wide bitmap, (3, 2) is element 203. An ARGB
            // int matches the 32bpp ARGB byte layout on little-endian machines.
            return Color.FromArgb(pixels[y * source.Width + x]);
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * source.Width + x] = color.ToArgb();
        }
    }
}
