/*
 * Lays out one row per entry in the contacts table, each with a label and a button that opens an
 * online chat page for that number in the system browser. A button with a Cancel result closes the
 * dialog. If the browser cannot be launched, the error is shown in a message box instead of being
 * thrown.
 */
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
        // 客服的 QQ 号码（菜单 售后客服 直接打开同一号码）
        private static readonly string[][] contacts = { new[] { "客服", "4000000000" } };

        public FormCommunicate()
        {
            Text = "在线客服";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 135);
            for (int i = 0; i < contacts.Length; i++)
            {
                // The number is copied into a variable declared inside the loop, so each click
                // handler captures its own value rather than one shared loop variable.
                string number = contacts[i][1];
                Controls.Add(new Label { Text = contacts[i][0] + " QQ：" + number, Location = new Point(20, 25 + i * 35), AutoSize = true });
                Button chat = new Button { Text = "在线咨询", Location = new Point(215, 20 + i * 35), AutoSize = true };
                chat.Click += delegate { openTencent(number); };
                Controls.Add(chat);
            }
            // The Cancel DialogResult ends a ShowDialog call without needing a click handler.
            Button close = new Button { Text = "关闭", Location = new Point(215, 95), DialogResult = DialogResult.Cancel };
            Controls.Add(close);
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
