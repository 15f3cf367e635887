/*
 * Builds a fixed-size, centred box showing the program name, the executing assembly's version and
 * the publisher line. Its one button calls Close instead of setting DialogResult, so it closes the
 * box however the form was shown.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LannoLia
{
    /// <summary>
    /// 关于：程序名称与版本号（非模态）
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = "关于";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 140);
            Controls.Add(new Label
            {
                Text = "示例科技标签编辑软件\n\n版本 " + Assembly.GetExecutingAssembly().GetName().Version + "\n\n示例科技有限公司",
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(10, 10, 300, 90)
            });
            Button ok = new Button { Text = "确定", Location = new Point(122, 105) };
            ok.Click += delegate { Close(); };
            Controls.Add(ok);
            // Binding both Enter and Esc to the same button lets either key close the box.
            AcceptButton = CancelButton = ok;
        }
    }
}
