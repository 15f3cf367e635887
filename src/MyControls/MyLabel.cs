/*
 * A Label that paints its own text line by line, adding LineDistance extra pixels after each line;
 * setting the property triggers a repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyControls
{
    /// <summary>
    /// 可设置行间距的多行标签
    /// </summary>
    public class MyLabel : Label
    {
        private int lineDistance;

        public MyLabel(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// 行与行之间额外的间距（像素）
        /// </summary>
        public int LineDistance
        {
            get { return lineDistance; }
            set { lineDistance = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            float y = 0;
            using (Brush brush = new SolidBrush(ForeColor))
            {
                // Carriage returns are removed, so CRLF and LF text split into the same lines.
                foreach (string line in Text.Replace("\r", "").Split('\n'))
                {
                    e.Graphics.DrawString(line, Font, brush, new RectangleF(0, y, Width, Height - y));
                    // An empty line is measured as a space so that it still advances by one line
                    // height. A line that wraps within Width advances by its full wrapped height.
                    SizeF size = e.Graphics.MeasureString(line.Length == 0 ? " " : line, Font, Width);
                    y += size.Height + lineDistance;
                }
            }
        }
    }
}
