/*
 * Edits a two-dimensional code object: content source, symbology, QR charset, size in millimetres
 * and print flag. The combo's index maps directly to DrawQRCode.CodeType, and the charset box is
 * enabled only while QR is selected. Apply stores the size in dots, rebuilds the image with
 * createQRCode, and then sizes the rectangle from the code size that results.
 */
using System.Drawing;
using System.Windows.Forms;
using DrawTools;

namespace MyControls.ClassUI
{
    /// <summary>
    /// 二维码属性：内容来源、码制（QR/PDF417/MaxiCode/DataMatrix）、QR 字符集、宽高（毫米）、是否打印
    /// </summary>
    public class FormQRCode : PropertyDialog
    {
        private readonly DrawQRCode obj;
        internal readonly ContentSourcePanel source = new ContentSourcePanel(true, false);
        /// <summary>
        /// 下标即 DrawQRCode.CodeType 的取值
        /// </summary>
        internal readonly ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly ComboBox cboCharset = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly NumericUpDown numWidth, numHeight;

        public FormQRCode(DrawQRCode o) : base("二维码属性")
        {
            obj = o;
            Top(source);
            cboType.Items.AddRange(new object[] { "QR码", "PDF417", "MaxiCode", "DataMatrix" });
            Row("码制", cboType);
            cboCharset.Items.AddRange(new object[] { "UTF-8", "GB2312", "ISO-8859-1" });
            Row("字符集(QR)", cboCharset);
            numWidth = Row("宽(mm)", MmBox(o.QrCodeWidth));
            numHeight = Row("高(mm)", MmBox(o.QrCodeHeight));
            Span(chkPrint);

            source.LoadFrom(o.GetTextType, o.Text, o.ValueColumnList, o.seq, 1);
            cboType.SelectedIndex = (int)o.ShowCodeType;
            // A charset stored on the object but missing from the list is appended, so it stays
            // selected and is written back unchanged.
            if (cboCharset.Items.IndexOf(o.codeDes) < 0) cboCharset.Items.Add(o.codeDes);
            cboCharset.SelectedItem = o.codeDes;
            chkPrint.Checked = o.Isprint;
            // The handler is attached after the initial selection is made, so the next line sets
            // the starting enabled state itself.
            cboType.SelectedIndexChanged += delegate { cboCharset.Enabled = cboType.SelectedIndex == (int)DrawQRCode.CodeType.QRCode; };
            cboCharset.Enabled = o.ShowCodeType == DrawQRCode.CodeType.QRCode;
        }

        protected override string Check()
        {
            // Each side must convert to at least 8 dots.
            if (Dpi.MToDX((float)numWidth.Value) < 8 || Dpi.MToDX((float)numHeight.Value) < 8) return "宽、高太小。";
            return source.Check();
        }

        protected override void Apply()
        {
            source.ApplyTo(obj);
            if (source.SourceType == DrawObject.TextType.common)
            {
                obj.Text = source.Content;
            }
            obj.ShowCodeType = (DrawQRCode.CodeType)cboType.SelectedIndex;
            obj.codeDes = (string)cboCharset.SelectedItem;
            // The sizes are stored before createQRCode so the rebuild uses them.
            obj.QrCodeWidth = Dpi.MToDX((float)numWidth.Value);
            obj.QrCodeHeight = Dpi.MToDX((float)numHeight.Value);
            obj.Isprint = chkPrint.Checked;
            // 码制/尺寸变了内容却未变时，绘制不会重建图像，这里重建（PDF417 会修正宽高）并按新尺寸摆放
            obj.createQRCode();
            bool turned = obj.Rotation == 90 || obj.Rotation == 270;
            RectangleF r = obj.Rectangle;
            // Reads the sizes after the rebuild and swaps them for 90° or 270°. Example: a 100×60
            // code turned 90° gets a rectangle 60 wide and 100 high.
            obj.Rectangle = new RectangleF(r.X, r.Y, turned ? obj.QrCodeHeight : obj.QrCodeWidth, turned ? obj.QrCodeWidth : obj.QrCodeHeight);
        }
    }
}
