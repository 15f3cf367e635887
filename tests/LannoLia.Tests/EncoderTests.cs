/*
 * Checks that the barcode encoders draw symbols a decoder can read back. Each symbol is drawn onto
 * a white bitmap, ZXing decodes the bitmap, and the decoded text must equal the text that went in.
 * Content that an encoder cannot hold must raise an ArgumentException. The PDF417 drawing object
 * goes through the same draw-then-decode check.
 */
using System;
using System.Drawing;
using BarcodeLib;
using DrawTools.ClassZintCode;
using Xunit;
using ZXing;

namespace LannoLia.Tests
{
    public class EncoderTests
    {
        /// <summary>
        /// Allowing only the expected format means a symbol misread as another symbology cannot
        /// pass. Pure-barcode mode is switched on only for MaxiCode, because ZXing reads MaxiCode
        /// only from a pure image. When nothing decodes, Decode gives null and so does this helper.
        /// </summary>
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
                // With x 80, y 60 and size 240×240, the symbol should cover x 80..319 and y
                // 60..299. A transparent background leaves only the dark modules on the white
                // canvas.
                Image image = new Barcode().Encode(type, text, Color.Black, Color.Transparent, SystemFonts.DefaultFont, 240, 240, g, 80, 60);
                Assert.NotNull(image);
                // Pixel (79, 200) is one column left of x = 80, inside the symbol's vertical band,
                // so it stays white only if nothing is painted left of the requested x.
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
                // ITF encodes digits in pairs, so the five digits of "12345" cannot form a symbol.
                Assert.ThrowsAny<ArgumentException>(() => new Barcode().Encode(TYPE.ITF, "12345", Color.Black, Color.White, SystemFonts.DefaultFont, 90, 90, g, 0, 0));
            }
            // 200 characters are far more than one MaxiCode symbol holds, and the error text must
            // say so.
            Exception ex = Assert.ThrowsAny<ArgumentException>(() => new ZintCodeLib().Encode(new string('x', 200),
                ZintCodeLib.Symbology.BARCODE_MAXICODE, ZintCodeLib.SaveType.Image, 100, 100));
            Assert.Contains("too long", ex.Message);
        }

        // PDF417 对象经 Pdf417lib 的位行画出可读的码
        [Fact]
        public void Pdf417ObjectDrawsReadableSymbol()
        {
            // The 700×400 canvas leaves room around the symbol at (20, 20), and the mixed Chinese
            // and Latin text shows that non-ASCII characters survive encoding.
            DrawTools.DrawPDF417 pdf = new DrawTools.DrawPDF417(20, 20) { Text = "Label 123 标签", hs = 2, ws = 6 };
            using (Bitmap canvas = new Bitmap(700, 400))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                g.Clear(Color.White);
                pdf.Draw(g);
                Assert.Equal("Label 123 标签", Read(canvas, BarcodeFormat.PDF_417));
            }
        }
    }
}
