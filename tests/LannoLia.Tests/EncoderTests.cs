using System;
using System.Drawing;
using BarcodeLib;
using ClassPDF;
using DrawTools.ClassZintCode;
using Xunit;
using ZXing;

namespace LannoLia.Tests
{
    public class EncoderTests
    {
        private static string Read(Bitmap bitmap, BarcodeFormat format)
        {
            BarcodeReader reader = new BarcodeReader();
            reader.Options.PossibleFormats = new[] { format };
            reader.Options.TryHarder = true;
            reader.Options.PureBarcode = format == BarcodeFormat.MAXICODE;
            return reader.Decode(bitmap)?.Text;
        }

        // DrawBarcode 只用画在 g 上的结果：在 (x, y) 处 w×h 内画出可读条码
        [Theory]
        [InlineData(TYPE.QR, "标签 Label 123", BarcodeFormat.QR_CODE)]
        [InlineData(TYPE.ITF, "12345678", BarcodeFormat.ITF)]
        [InlineData(TYPE.CODABAR, "123456", BarcodeFormat.CODABAR)]
        [InlineData(TYPE.CODE128, "Abc-123", BarcodeFormat.CODE_128)]
        [InlineData(TYPE.CODE_128_A, "ABC-123", BarcodeFormat.CODE_128)]
        [InlineData(TYPE.DM, "Label 123", BarcodeFormat.DATA_MATRIX)]
        [InlineData(TYPE.PDF_417, "Label 123", BarcodeFormat.PDF_417)]
        [InlineData(TYPE.AZTEC, "Label 123", BarcodeFormat.AZTEC)]
        [InlineData(TYPE.MaxiCode, "Label 123", BarcodeFormat.MAXICODE)]
        public void BarcodeEncodeDrawsReadableSymbol(TYPE type, string text, BarcodeFormat format)
        {
            using (Bitmap canvas = new Bitmap(400, 400))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.Clear(Color.White);
                Image image = new Barcode().Encode(type, text, Color.Black, Color.Transparent, SystemFonts.DefaultFont, 240, 240, g, 80, 60);
                Assert.NotNull(image);
                Assert.Equal(Color.White.ToArgb(), canvas.GetPixel(79, 200).ToArgb());
                Assert.Equal(text, Read(canvas, format));
            }
        }

        [Fact]
        public void InvalidContentThrows()
        {
            using (Bitmap canvas = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                Assert.ThrowsAny<ArgumentException>(() => new Barcode().Encode(TYPE.ITF, "12345", Color.Black, Color.White, SystemFonts.DefaultFont, 90, 90, g, 0, 0));
            }
            Exception ex = Assert.ThrowsAny<ArgumentException>(() => new ZintCodeLib().Encode(new string('x', 200),
                ZintCodeLib.Symbology.BARCODE_MAXICODE, ZintCodeLib.SaveType.Image, 100, 100));
            Assert.Contains("too long", ex.Message);
        }

        // DrawPDF417 的画法：Options 128 时置位画白、清零画黑，每模块 hs×ws
        [Fact]
        public void Pdf417OutBitsPaintAsDrawPdf417()
        {
            Pdf417lib pdf = new Pdf417lib();
            pdf.setText("Label 123 标签");
            pdf.Options = 128;
            pdf.encode();
            int hs = 2, ws = 6, byteColumns = (pdf.BitColumns - 1) / 8 + 1;
            using (Bitmap canvas = new Bitmap(pdf.BitColumns * hs + 40, pdf.CodeRows * ws + 40))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.Clear(Color.White);
                for (int r = 0; r < pdf.CodeRows; r++)
                {
                    for (int c = 0; c < pdf.BitColumns; c++)
                    {
                        bool set = (pdf.OutBits[r * byteColumns + c / 8] & (1 << (7 - c % 8))) != 0;
                        g.FillRectangle(set ? Brushes.White : Brushes.Black, 20 + c * hs, 20 + r * ws, hs, ws);
                    }
                }
                Assert.Equal("Label 123 标签", Read(canvas, BarcodeFormat.PDF_417));
            }
        }
    }
}
