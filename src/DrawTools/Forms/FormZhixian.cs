/*
 * Edits a straight line: width in points, colour, length and start point in millimetres, and the
 * print flag. Colour, width and a new Pen are written on every Apply. Length and start point are
 * written only when the user changed them, through setLineLength and then setLineLocation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 直线属性：线宽、颜色、长度与起点位置（毫米）、是否打印
    /// </summary>
    public class FormZhixian : PropertyDialog
    {
        private readonly DrawZhixian obj;
        internal readonly NumericUpDown numWidth = new NumericUpDown { DecimalPlaces = 1, Minimum = 0.5m, Maximum = 50, Increment = 0.5m };
        internal readonly NumericUpDown numLength, numX, numY;
        private readonly decimal length0, x0, y0;
        internal Color chosenColor;
        private readonly Button btnColor = new Button { Width = 60 };

        public FormZhixian(DrawZhixian o) : base("直线属性")
        {
            obj = o;
            RectangleF p = o.getPoints();
            // The stored width is clamped into 0.5–50 before being assigned, because Value throws
            // outside Minimum–Maximum.
            Row("线宽(点)", numWidth).Value = Math.Max(numWidth.Minimum, Math.Min(numWidth.Maximum, (decimal)o.XianWidth));
            Row("颜色", btnColor).Click += delegate
            {
                using (ColorDialog cd = new ColorDialog { Color = chosenColor })
                {
                    if (cd.ShowDialog(this) == DialogResult.OK) SetColor(cd.Color);
                }
            };
            // 长度同 setLineLength：竖线取纵向，其余取横向
            numLength = Row("长度(mm)", MmBox(p.Width == 0 ? p.Height : p.Width));
            numX = Row("起点X(mm)", MmBox(p.X));
            numY = Row("起点Y(mm)", MmBox(p.Y));
            length0 = numLength.Value;
            x0 = numX.Value;
            y0 = numY.Value;
            Span(chkPrint);
            // 未设画笔时按黑色绘制
            SetColor(o.DrawPen != null ? o.DrawPen.Color : o.Color.A == 0 ? Color.Black : o.Color);
            chkPrint.Checked = o.Isprint;
        }

        private void SetColor(Color c)
        {
            chosenColor = c;
            btnColor.BackColor = c;
        }

        protected override string Check()
        {
            // Only a changed length is checked, and a new length under one dot is refused.
            return numLength.Value != length0 && Dots(numLength) < 1 ? "长度太小。" : null;
        }

        protected override void Apply()
        {
            obj.XianWidth = (float)numWidth.Value;
            obj.Color = chosenColor;
            // Draw 用 DrawPen（有则用其颜色和宽度），否则黑色、XianWidth
            obj.DrawPen = new Pen(chosenColor, obj.XianWidth);
            obj.Isprint = chkPrint.Checked;
            if (numLength.Value != length0)
            {
                // Length is applied before location, so setLineLocation works on the line at its
                // new length.
                obj.setLineLength(Dots(numLength));
            }
            if (numX.Value != x0 || numY.Value != y0)
            {
                obj.setLineLocation(Dots(numX), Dots(numY));
            }
        }
    }
}
