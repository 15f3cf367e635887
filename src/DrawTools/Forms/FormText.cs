/*
 * Edits a text object: content source, font, multiline, vertical, alignment, letter spacing,
 * reversed colours and print flag. Alignment is stored across align and mdq, and the constructor
 * and Apply translate that pair to and from a single combo index in matching ways. Apply sets the
 * flags, font and source first, then the text, and finally resizes the rectangle from the font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 文本属性：内容来源、字体、多行、竖排、对齐、字间距、反白、是否打印
    /// </summary>
    public class FormText : PropertyDialog
    {
        private readonly DrawText obj;
        internal readonly ContentSourcePanel source = new ContentSourcePanel(true, false);
        internal Font chosenFont;
        private readonly Label lblFont = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        internal readonly CheckBox chkMultiline = new CheckBox { Text = "多行（按宽度换行）", AutoSize = true };
        internal readonly CheckBox chkVertical = new CheckBox { Text = "竖排", AutoSize = true };
        /// <summary>
        /// 下标即 align 的取值：0 左、1 右、2 居中、3 两端
        /// </summary>
        internal readonly ComboBox cboAlign = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly NumericUpDown numSpacing = new NumericUpDown { Maximum = 200 };
        internal readonly CheckBox chkReverse = new CheckBox { Text = "黑底白字", AutoSize = true };

        public FormText(DrawText o) : base("文本属性")
        {
            obj = o;
            Top(source);
            Button font = new Button { Text = "字体...", AutoSize = true };
            font.Click += delegate
            {
                using (FontDialog fd = new FontDialog { Font = chosenFont })
                {
                    if (fd.ShowDialog(this) == DialogResult.OK) SetFont(fd.Font);
                }
            };
            FlowLayoutPanel fontRow = Row("字体", new FlowLayoutPanel { AutoSize = true, WrapContents = false });
            fontRow.Controls.Add(font);
            fontRow.Controls.Add(lblFont);
            cboAlign.Items.AddRange(new object[] { "左对齐", "右对齐", "居中", "两端对齐" });
            Row("对齐", cboAlign);
            Row("字间距", numSpacing);
            Span(chkMultiline);
            Span(chkVertical);
            Span(chkReverse);
            Span(chkPrint);

            source.LoadFrom(o.GetTextType, o.TheText, o.ValueColumnList, o.seq, 1);
            SetFont(o.TheFont);
            chkMultiline.Checked = o.dtype == 1;
            chkVertical.Checked = o.ISvertical;
            // 单行且 align 为 3（定宽）时，对齐方式在 mdq 中（与工具栏对齐按钮一致）
            int a = o.dtype != 1 && o.align == 3 && o.mdq >= 0 && o.mdq <= 2 ? o.mdq : o.align;
            // Any value outside 0–3 falls back to index 0.
            cboAlign.SelectedIndex = a >= 0 && a <= 3 ? a : 0;
            // Clamped into 0–200 because setting a NumericUpDown value outside its range throws.
            numSpacing.Value = (decimal)System.Math.Max(0f, System.Math.Min(200f, o.setWordDistance));
            chkReverse.Checked = o.fb;
            chkPrint.Checked = o.Isprint;
        }

        private void SetFont(Font f)
        {
            chosenFont = f;
            lblFont.Text = f.Name + " " + f.SizeInPoints + "pt";
        }

        protected override string Check()
        {
            return source.Check();
        }

        protected override void Apply()
        {
            obj.dtype = chkMultiline.Checked ? 1 : 0;
            obj.ISvertical = chkVertical.Checked;
            // Mirrors the constructor. Index 3 sets both align and mdq to 3. On a single-line
            // object whose align is already 3, a choice of 0–2 goes to mdq and align stays 3.
            // Otherwise the index becomes align. dtype has already been updated above, so the
            // middle branch tests the new multiline choice.
            int a = cboAlign.SelectedIndex;
            if (a == 3)
            {
                obj.align = 3;
                obj.mdq = 3;
            }
            else if (obj.dtype == 0 && obj.align == 3)
            {
                obj.mdq = a;
            }
            else
            {
                obj.align = a;
            }
            obj.setWordDistance = (float)numSpacing.Value;
            obj.fb = chkReverse.Checked;
            obj.Isprint = chkPrint.Checked;
            obj.TheFont = chosenFont;
            source.ApplyTo(obj);
            // 内容按新的 dtype 拆行；数据库/流水号内容在绘制时取值
            obj.TheText = source.SourceType == DrawObject.TextType.common ? source.Content : obj.TheText;
            // SetRectangle reads the font and text just written, so it must stay the last step.
            obj.SetRectangle(obj.TheFont);
        }
    }
}
