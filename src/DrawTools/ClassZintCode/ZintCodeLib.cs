/*
 * Encodes text with the native zint library through P/Invoke. It creates a zint symbol and sets
 * its type and input mode by writing at fixed byte offsets. It then encodes the text into zint's
 * RGB buffer and copies that buffer into a GDI+ bitmap scaled to the requested size. The symbol is
 * deleted in a finally block, even when encoding fails.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace DrawTools.ClassZintCode
{
    /// <summary>
    /// 调用本机 libzint 生成条码位图（ZXing 不能生成的 MaxiCode）
    /// </summary>
    public class ZintCodeLib
    {
        public enum Symbology { BARCODE_MAXICODE = 57 }

        public enum SaveType { Image }

        // struct zint_symbol 字段偏移（zint.h 2.11，64 位）
        private const int OffsetInputMode = 468, OffsetErrtxt = 30268, OffsetBitmap = 30368,
            OffsetBitmapWidth = 30376, OffsetBitmapHeight = 30380;

        [DllImport("zint")]
        private static extern IntPtr ZBarcode_Create();

        [DllImport("zint")]
        private static extern void ZBarcode_Delete(IntPtr symbol);

        [DllImport("zint")]
        private static extern int ZBarcode_Encode_and_Buffer(IntPtr symbol, byte[] source, int length, int rotate);

        public Bitmap Encode(string text, Symbology s, SaveType t, int width, int height)
        {
            IntPtr symbol = ZBarcode_Create();
            if (symbol == IntPtr.Zero)
            {
                throw new OutOfMemoryException("ZBarcode_Create");
            }
            try
            {
                // These fixed offsets must match the struct layout of the zint binary that is
                // actually loaded. Any difference makes every read and write here land on the
                // wrong field.
                Marshal.WriteInt32(symbol, 0, (int)s);
                Marshal.WriteInt32(symbol, OffsetInputMode, 1); // UNICODE_MODE：输入为 UTF-8
                byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
                // Rotation is 0. A return of 5 or more is treated as failure and thrown as an
                // ArgumentException carrying zint's error text.
                if (ZBarcode_Encode_and_Buffer(symbol, data, data.Length, 0) >= 5)
                {
                    throw new ArgumentException(Marshal.PtrToStringAnsi(symbol + OffsetErrtxt));
                }
                int bw = Marshal.ReadInt32(symbol, OffsetBitmapWidth), bh = Marshal.ReadInt32(symbol, OffsetBitmapHeight);
                // Assumes zint's buffer is tightly packed: three bytes per pixel, one row after
                // another.
                byte[] rgb = new byte[bw * bh * 3];
                Marshal.Copy(Marshal.ReadIntPtr(symbol, OffsetBitmap), rgb, 0, rgb.Length);
                using (Bitmap raw = new Bitmap(bw, bh, PixelFormat.Format24bppRgb))
                {
                    BitmapData bd = raw.LockBits(new Rectangle(0, 0, bw, bh), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                    // Sized to the GDI+ stride, which is rounded up to a multiple of four bytes. A
                    // 5-pixel row needs 15 bytes but occupies 16; the extra byte stays zero.
                    byte[] row = new byte[bd.Stride];
                    for (int y = 0; y < bh; y++)
                    {
                        for (int i = 0; i < bw * 3; i += 3)
                        {
                            // zint supplies R, G, B, while 24bpp GDI+ stores B, G, R, so the first
                            // and third bytes are swapped.
                            row[i] = rgb[y * bw * 3 + i + 2];
                            row[i + 1] = rgb[y * bw * 3 + i + 1];
                            row[i + 2] = rgb[y * bw * 3 + i];
                        }
                        Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, bd.Stride);
                    }
                    raw.UnlockBits(bd);
                    // The caller owns the returned bitmap; the raw one is disposed here. Bicubic
                    // scaling smooths the module edges rather than keeping them hard.
                    Bitmap result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
                    using (Graphics g = Graphics.FromImage(result))
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = PixelOffsetMode.Half;
                        g.DrawImage(raw, 0, 0, result.Width, result.Height);
                    }
                    return result;
                }
            }
            finally
            {
                ZBarcode_Delete(symbol);
            }
        }
    }
}
