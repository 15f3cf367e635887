// Stand-in for the outside PDF417 library ClassPDF.Pdf417lib (encoding done by ZXing.Net's PDF417 writer).
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;

namespace ClassPDF
{
    /// <summary>
    /// PDF417 编码：OutBits 每行 (BitColumns-1)/8+1 字节、高位在前；Options 含 128 时置位表示白色模块
    /// </summary>
    public class Pdf417lib
    {
        private string text = string.Empty;

        public int Options { get; set; }

        public int BitColumns { get; private set; }

        public int CodeRows { get; private set; }

        public sbyte[] OutBits { get; private set; }

        public void setText(string s)
        {
            text = s ?? string.Empty;
        }

        public void encode()
        {
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            if (text.Any(c => c > 127))
            {
                hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
            }
            // 尺寸为 0 时 ZXing 每模块 1 像素宽，每个码行重复若干像素行；相邻码行必不相同，合并相同行即得码行
            BitMatrix m = new PDF417Writer().encode(text, BarcodeFormat.PDF_417, 0, 0, hints);
            List<int> rows = new List<int>();
            for (int y = 0; y < m.Height; y++)
            {
                if (y == 0 || !Enumerable.Range(0, m.Width).All(x => m[x, y] == m[x, y - 1]))
                {
                    rows.Add(y);
                }
            }
            BitColumns = m.Width;
            CodeRows = rows.Count;
            int byteColumns = (BitColumns - 1) / 8 + 1;
            // Only bit 128 of Options is read. Options that the library honours, such as fixed
            // rows, fixed columns or a set error level, have no effect in this stub.
            bool white = (Options & 128) != 0;
            OutBits = new sbyte[CodeRows * byteColumns];
            for (int r = 0; r < CodeRows; r++)
            {
                for (int c = 0; c < BitColumns; c++)
                {
                    if (m[c, rows[r]] != white)
                    {
                        OutBits[r * byteColumns + c / 8] |= (sbyte)(0x80 >> (c % 8));
                    }
                }
            }
        }

        public Bitmap encodeBitmap(string text, int w, int h)
        {
            setText(text);
            encode();
            int byteColumns = (BitColumns - 1) / 8 + 1;
            bool white = (Options & 128) != 0;
            Bitmap bitmap = new Bitmap(w, h);
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int r = y * CodeRows / h, c = x * BitColumns / w;
                    bool set = (OutBits[r * byteColumns + c / 8] & (0x80 >> (c % 8))) != 0;
                    bitmap.SetPixel(x, y, set != white ? Color.Black : Color.White);
                }
            }
            return bitmap;
        }
    }
}
