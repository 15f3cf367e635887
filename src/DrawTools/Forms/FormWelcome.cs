/*
 * A borderless splash window centred on screen. It stretches the loading resource image over its
 * client area, centres a two-line bold caption on top, and draws a grey frame. SetVisibleCore
 * forces a paint as soon as the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 启动画面：显示后主线程休眠，所以在显示时立即绘制
    /// </summary>
    public class FormWelcome : Form
    {
        private Image picture;

        public FormWelcome()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(420, 260);
            // If the resource cannot be loaded, picture stays null and OnPaint draws only the
            // caption and frame.
            try
            {
                picture = Properties.Resources.loading;
            }
            catch (Exception)
            {
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value)
            {
                // Pending messages are processed and Refresh repaints synchronously, so the window
                // is drawn before the caller continues.
                Application.DoEvents();
                Refresh();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (picture != null)
            {
                e.Graphics.DrawImage(picture, ClientRectangle);
            }
            using (Font f = new Font("宋体", 16, FontStyle.Bold))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                e.Graphics.DrawString("示例科技标签编辑软件\n\n正在加载…", f, Brushes.Black, ClientRectangle, sf);
            }
            // Subtracting 1 from width and height keeps the right and bottom edges of the frame
            // inside the client area.
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
