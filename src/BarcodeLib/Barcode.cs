/*
 * Renders a barcode of a chosen type into a bitmap sized to the requested box, then draws it onto
 * the caller's Graphics at (x, y). MaxiCode goes through ZintCodeLib. Every other type goes
 * through a ZXing BarcodeWriter, which takes its format from the TYPE value. The bitmap is
 * returned as well as drawn, so the caller owns it and must dispose it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DrawTools.ClassZintCode;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.OneD;
using ZXing.Rendering;

namespace BarcodeLib
{
    // 条码类型（随标签文件序列化，勿改顺序）
    public enum TYPE { QR, ITF, CODABAR, CODE128, CODE_128_A, DM, PDF_417, MaxiCode, AZTEC }

    /// <summary>
    /// 条码生成：用 ZXing 按指定大小生成条码并画到画布上（MaxiCode 用 zint）
    /// </summary>
    public class Barcode
    {
        /// <summary>
        /// Indexed by (int)TYPE, so it must hold one format per enum member in the same order.
        /// CODE_128_A reuses CODE_128 and gets codeset A from its options.
        /// </summary>
        private static readonly BarcodeFormat[] formats =
        {
            BarcodeFormat.QR_CODE, BarcodeFormat.ITF, BarcodeFormat.CODABAR, BarcodeFormat.CODE_128,
            BarcodeFormat.CODE_128, BarcodeFormat.DATA_MATRIX, BarcodeFormat.PDF_417, BarcodeFormat.MAXICODE,
            BarcodeFormat.AZTEC
        };

        /// <summary>
        /// When true, PureBarcode is turned off, so ZXing may render the human-readable text in the
        /// given font.
        /// </summary>
        public bool IncludeLabel { get; set; }

        public Image Encode(TYPE type, string text, Color fore, Color back, Font font, float width, float height,
            Graphics g, float x, float y)
        {
            // The encoder's pixel size is rounded and clamped to at least 1, so 10.4 by 0.3
            // becomes 10 by 1. The unrounded width and height are still used when drawing.
            int w = Math.Max(1, (int)Math.Round(width)), h = Math.Max(1, (int)Math.Round(height));
            Bitmap image;
            if (type == TYPE.MaxiCode)
            {
                image = new ZintCodeLib().Encode(text, ZintCodeLib.Symbology.BARCODE_MAXICODE, ZintCodeLib.SaveType.Image, w, h);
            }
            else
            {
                EncodingOptions options = type == TYPE.CODE_128_A ? new Code128EncodingOptions { ForceCodeset = Code128EncodingOptions.Codesets.A }
                    : type == TYPE.DM ? new DatamatrixEncodingOptions { SymbolShape = SymbolShapeHint.FORCE_SQUARE }
                    : new EncodingOptions();
                options.Width = w;
                options.Height = h;
                options.Margin = 0;
                options.PureBarcode = !IncludeLabel;
                // Any character above 127 switches the encoder to UTF-8. Pure ASCII text keeps
                // ZXing's default character set.
                if (text.Any(c => c > 127))
                {
                    options.Hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
                }
                BarcodeWriter writer = new BarcodeWriter
                {
                    Format = formats[(int)type],
                    Options = options,
                    Renderer = new BitmapRenderer { Foreground = fore, Background = back, TextFont = font }
                };
                image = writer.Write(text);
            }
            // The state is saved and restored so that the nearest-neighbour interpolation and
            // half-pixel offset, used to keep module edges sharp, do not leak into later drawing
            // on the same Graphics.
            GraphicsState state = g.Save();
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.DrawImage(image, x, y, width, height);
            g.Restore(state);
            return image;
        }
    }
}
