// Stand-in for the outside library DataMatrix.net (DmtxImageEncoder), drawn from ZXing.Net's Data Matrix writer.
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace DataMatrix.net
{
    /// <summary>
    /// Data Matrix 编码：正方形符号。调用方 DrawQRCode 不给尺寸，在 Draw 里把位图拉伸到自己的矩形，
    /// 所以每模块取 5 像素（与它给其他编码器的每单位 5 像素相同），不留白（与它的 QR 码一样，白边由标签版面给出）
    /// </summary>
    public class DmtxImageEncoder
    {
        private const int ModuleSize = 5;

        public Bitmap EncodeImage(string text)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.DATA_MATRIX,
                Options = new DatamatrixEncodingOptions { SymbolShape = SymbolShapeHint.FORCE_SQUARE, Margin = 0 }
            };
            BitMatrix m = writer.Encode(text);
            // Unlike this stub, DataMatrix.net's default options add a blank margin around the
            // symbol.
            Bitmap bitmap = new Bitmap(m.Width * ModuleSize, m.Height * ModuleSize);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                for (int y = 0; y < m.Height; y++)
                {
                    for (int x = 0; x < m.Width; x++)
                    {
                        if (m[x, y])
                        {
                            g.FillRectangle(Brushes.Black, x * ModuleSize, y * ModuleSize, ModuleSize, ModuleSize);
                        }
                    }
                }
            }
            return bitmap;
        }
    }
}
