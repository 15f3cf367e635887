using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoLia
{
    /// <summary>
    /// 在线客服：联系号码，经系统浏览器打开 QQ 在线会话
    /// </summary>
    public class FormCommunicate : Form
    {
        private const string AfterSales = "4000000000";

        public FormCommunicate()
        {
            Text = "在线客服";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 100);
            Controls.Add(new Label { Text = "售后客服 QQ：" + AfterSales, Location = new Point(20, 25), AutoSize = true });
            Button chat = new Button { Text = "在线咨询", Location = new Point(200, 20), AutoSize = true };
            chat.Click += delegate { openTencent(AfterSales); };
            Button close = new Button { Text = "关闭", Location = new Point(200, 60), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { chat, close });
            CancelButton = close;
        }

        public void openTencent(string number)
        {
            try
            {
                System.Diagnostics.Process.Start("http://wpa.qq.com/msgrd?v=3&uin=" + number + "&site=qq&menu=yes");
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开在线客服：" + ex.Message, "提示");
            }
        }
    }
}
