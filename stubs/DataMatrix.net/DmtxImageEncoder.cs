// Stand-in for the outside library DataMatrix.net (DmtxImageEncoder), drawn from ZXing.Net's Data Matrix writer.
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace DataMatrix.net
{
    /// <summary>
    /// Data Matrix 编码：正方形符号，每模块 5 像素，四周留白 10 像素（DataMatrix.net 的默认值）
    /// </summary>
    public class DmtxImageEncoder
    {
        private const int ModuleSize = 5, MarginSize = 10;

        public Bitmap EncodeImage(string text)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.DATA_MATRIX,
                Options = new DatamatrixEncodingOptions { SymbolShape = SymbolShapeHint.FORCE_SQUARE, Margin = 0 }
            };
            BitMatrix m = writer.Encode(text);
            Bitmap bitmap = new Bitmap(m.Width * ModuleSize + 2 * MarginSize, m.Height * ModuleSize + 2 * MarginSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                for (int y = 0; y < m.Height; y++)
                {
                    for (int x = 0; x < m.Width; x++)
                    {
                        if (m[x, y])
                        {
                            g.FillRectangle(Brushes.Black, MarginSize + x * ModuleSize, MarginSize + y * ModuleSize, ModuleSize, ModuleSize);
                        }
                    }
                }
            }
            return bitmap;
        }
    }
}
