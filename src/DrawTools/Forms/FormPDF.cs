/*
 * Edits a PDF417 object: its content source, two module sizes in dots limited to 1–5, and the
 * print flag. Check only validates the content source, and Apply writes the values back, replacing
 * the text only for fixed content.
 */
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// PDF417 属性：内容来源、模块宽高（hs/ws，1-5 点，与拖动手柄的范围一致）、是否打印
    /// </summary>
    public class FormPDF : PropertyDialog
    {
        private readonly DrawPDF417 obj;
        internal readonly ContentSourcePanel source = new ContentSourcePanel(false, false);
        internal readonly NumericUpDown numModuleWidth = new NumericUpDown { Minimum = 1, Maximum = 5 };
        internal readonly NumericUpDown numModuleHeight = new NumericUpDown { Minimum = 1, Maximum = 5 };

        public FormPDF(DrawPDF417 o) : base("PDF417属性")
        {
            obj = o;
            Top(source);
            Row("模块宽(点)", numModuleWidth);
            Row("模块高(点)", numModuleHeight);
            Span(chkPrint);

            source.LoadFrom(o.GetTextType, o.Text, o.ValueColumnList, o.seq, 1);
            // Stored values are clamped into 1–5 first, because NumericUpDown.Value throws when
            // given a value outside Minimum–Maximum. Note that hs fills the width box and ws fills
            // the height box.
            numModuleWidth.Value = System.Math.Max(1, System.Math.Min(5, o.hs));
            numModuleHeight.Value = System.Math.Max(1, System.Math.Min(5, o.ws));
            chkPrint.Checked = o.Isprint;
        }

        protected override string Check()
        {
            return source.Check();
        }

        protected override void Apply()
        {
            source.ApplyTo(obj);
            if (source.SourceType == DrawObject.TextType.common)
            {
                obj.Text = source.Content;
            }
            // The boxes go back with the same pairing the constructor used: width to hs, height to
            // ws.
            obj.hs = (int)numModuleWidth.Value;
            obj.ws = (int)numModuleHeight.Value;
            obj.Isprint = chkPrint.Checked;
        }
    }
}
