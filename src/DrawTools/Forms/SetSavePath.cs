/*
 * Lets the user choose the label save folder and writes it to the executable's own config file
 * under appSettings "SavePath". Folder prefers the value saved during this run over the config
 * value, so a change shows up at once. The OK button calls Store and closes the dialog with OK
 * only after Store returns. If creating the folder or writing the config throws, a message box
 * shows the error and the dialog stays open for another try.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 标签保存目录设置（程序 .config 的 appSetting "SavePath"）；模板选择窗口也列出该目录
    /// </summary>
    public class SetSavePath : Form
    {
        private TextBox txtPath = new TextBox();
        // Mono 的 ConfigurationManager.RefreshSection 不会重读 appSettings，本次运行中改过的目录记在这里
        private static string stored;

        /// <summary>
        /// 已设置的保存目录，未设置为 ""
        /// </summary>
        internal static string Folder
        {
            // A missing key gives "" and the result is always trimmed, so a stored "  D:\labels "
            // reads back as "D:\labels".
            get { return (stored ?? ConfigurationManager.AppSettings["SavePath"] ?? "").Trim(); }
        }

        public SetSavePath()
        {
            Text = "保存路径设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 110);
            Controls.Add(new Label { Text = "标签保存路径：", Location = new Point(12, 18), AutoSize = true });
            txtPath.SetBounds(12, 40, 350, 23);
            // The box starts with the current setting, and the browse dialog opens at whatever the
            // box holds.
            txtPath.Text = Folder;
            Button browse = new Button { Text = "浏览…", Location = new Point(370, 39) };
            browse.Click += delegate
            {
                using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = txtPath.Text })
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        txtPath.Text = dlg.SelectedPath;
                    }
                }
            };
            // OK has no DialogResult of its own: its click handler sets one only when Store
            // succeeds, while Cancel closes the form through its DialogResult property.
            Button ok = new Button { Text = "确定", Location = new Point(290, 75) };
            Button cancel = new Button { Text = "取消", Location = new Point(370, 75), DialogResult = DialogResult.Cancel };
            ok.Click += delegate
            {
                try
                {
                    // The text is trimmed before storing; an empty box is stored as "", which
                    // Folder then reports as unset.
                    Store(txtPath.Text.Trim());
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("保存路径设置失败：" + ex.Message, "提示");
                }
            };
            Controls.AddRange(new Control[] { txtPath, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private static void Store(string folder)
        {
            // No directory is created for an empty path.
            if (folder.Length > 0)
            {
                Directory.CreateDirectory(folder);
            }
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationCollection settings = config.AppSettings.Settings;
            // The key is added on first use and overwritten after that, so the config never holds
            // a duplicate "SavePath" entry.
            if (settings["SavePath"] == null)
            {
                settings.Add("SavePath", folder);
            }
            else
            {
                settings["SavePath"].Value = folder;
            }
            // If Save throws, stored is not updated and the previous folder stays in effect for
            // this run.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Set last, so it only ever holds a value that was written to the config file.
            stored = folder;
        }
    }
}
