/*
 * Edits a linear barcode object inside the PropertyDialog frame. The constructor builds the rows
 * and then loads the object's content source, symbology, text flag, font, size and print flag.
 * Check rejects an edited size of one dot or less. For fixed content, Check also trial-encodes the
 * text with BarcodeLib, so a value the symbology cannot encode is refused before Apply runs. Apply
 * writes everything back, but sets the rectangle only when width or height was edited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 一维码属性：内容来源、码制、是否显示文字及其字体、宽高（毫米）、是否打印
    /// </summary>
    public class FormBarcode : PropertyDialog
    {
        private readonly DrawBarcode obj;
        internal readonly ContentSourcePanel source = new ContentSourcePanel(false, false);
        internal readonly ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        internal readonly CheckBox chkShowText = new CheckBox { Text = "显示文字", AutoSize = true };
        internal Font chosenFont;
        private readonly Label lblFont = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        internal readonly NumericUpDown numWidth, numHeight;
        /// <summary>
        /// These are the millimetre values as first shown. Comparing against them tells whether the
        /// user edited the size, so an untouched size is never rewritten from the one-decimal
        /// millimetre value.
        /// </summary>
        private readonly decimal width0, height0;

        public FormBarcode(DrawBarcode o) : base("条码属性")
        {
            obj = o;
            Top(source);
            // Each BarcodeLib.TYPE value is added as an item, so Check and Apply can cast
            // SelectedItem straight back to the enum.
            foreach (object t in Enum.GetValues(typeof(BarcodeLib.TYPE))) cboType.Items.Add(t);
            Row("码制", cboType);
            Span(chkShowText);
            Button font = new Button { Text = "字体...", AutoSize = true };
            font.Click += delegate
            {
                using (FontDialog fd = new FontDialog { Font = chosenFont })
                {
                    if (fd.ShowDialog(this) == DialogResult.OK) SetFont(fd.Font);
                }
            };
            FlowLayoutPanel fontRow = Row("文字字体", new FlowLayoutPanel { AutoSize = true, WrapContents = false });
            fontRow.Controls.Add(font);
            fontRow.Controls.Add(lblFont);
            // MmBox turns the dot size into millimetres clamped to 0–1000, which stays inside the
            // box's own range.
            numWidth = Row("宽(mm)", MmBox(o.Rectangle.Width));
            numHeight = Row("高(mm)", MmBox(o.Rectangle.Height));
            width0 = numWidth.Value;
            height0 = numHeight.Value;
            Span(chkPrint);

            source.LoadFrom(o.GetTextType, o.Text, o.ValueColumnList, o.seq, 1);
            cboType.SelectedItem = o.Type;
            chkShowText.Checked = o.Code;
            SetFont(o.TheFont);
            chkPrint.Checked = o.Isprint;
        }

        private void SetFont(Font f)
        {
            chosenFont = f;
            lblFont.Text = f.Name + " " + f.SizeInPoints + "pt";
        }

        protected override string Check()
        {
            // The size limit applies only when a size was changed, so an object that is already
            // tiny can still have its other properties edited.
            if ((numWidth.Value != width0 || numHeight.Value != height0) && (Dots(numWidth) <= 1 || Dots(numHeight) <= 1)) return "宽、高太小。";
            string error = source.Check();
            // A source error is returned as it is. Data-column and sequence content has no fixed
            // text to test, so only common content goes on to the trial encode.
            if (error != null || source.SourceType != DrawObject.TextType.common) return error;
            // 固定内容先试编码：不合码制的内容（如 ITF 中的字母）在画布上什么也画不出
            try
            {
                // The 1×1 bitmap only supplies a Graphics for Encode; the image Encode returns is
                // disposed at once.
                using (Bitmap b = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(b))
                {
                    new BarcodeLib.Barcode().Encode((BarcodeLib.TYPE)cboType.SelectedItem, source.Content, Color.Black, Color.White, chosenFont, 100, 40, g, 0, 0).Dispose();
                }
            }
            catch (Exception)
            {
                // Any exception thrown while encoding is reported as content that does not fit the
                // chosen symbology.
                return "内容不符合所选码制，无法生成条码。";
            }
            return null;
        }

        protected override void Apply()
        {
            source.ApplyTo(obj);
            // Only fixed content overwrites obj.Text; other sources leave the stored text
            // unchanged.
            if (source.SourceType == DrawObject.TextType.common)
            {
                obj.Text = source.Content;
            }
            obj.Type = (BarcodeLib.TYPE)cboType.SelectedItem;
            obj.Code = chkShowText.Checked;
            obj.Isprint = chkPrint.Checked;
            // 字体变化时条码自行调整宽高；用户改过宽高则以输入为准
            if (!chosenFont.Equals(obj.TheFont))
            {
                obj.TheFont = chosenFont;
            }
            // This runs after the font assignment, so a size typed by the user replaces whatever
            // size the font change produced.
            if (numWidth.Value != width0 || numHeight.Value != height0)
            {
                obj.SetRectangle(obj.Rectangle.X, obj.Rectangle.Y, Dots(numWidth), Dots(numHeight));
            }
        }
    }
}
