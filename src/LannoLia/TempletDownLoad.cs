/*
 * Talks to the template web service in three event-based asynchronous steps. Loading the form
 * requests the directory list, selecting a directory requests its template names, and the download
 * button requests every checked template at once. Each completed event fills a list or updates the
 * status label. The download replies share target, pending, saved and errors, and the reply that
 * arrives last re-enables the button and reports the totals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrawTools.cn.com.brimera.www;

namespace LannoLia
{
    /// <summary>
    /// 模板更新：从模板服务列出模板目录及其模板，把勾选的模板下载到 Templates 下的同名目录（模板选择窗口列出该处）
    /// </summary>
    public class TempletDownLoad : Form
    {
        private readonly TemplateService service = new TemplateService();
        private readonly ListBox lstDir = new ListBox();
        private readonly CheckedListBox lstTemplet = new CheckedListBox();
        private readonly Button btnDownload = new Button();
        private readonly Label lblStatus = new Label();
        /// <summary>
        /// Failure lines of the current download batch, shown in the final status and cleared when
        /// a new batch starts.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        /// <summary>
        /// Folder under TemplatesFolder for the current batch; the completion handler writes into
        /// it, so it is set before any request is sent.
        /// </summary>
        private string target;
        /// <summary>
        /// Replies still outstanding in the batch; the handler that brings it to zero finishes the
        /// batch.
        /// </summary>
        private int pending;
        private int saved;

        public TempletDownLoad()
        {
            Text = "模板更新";
            ClientSize = new Size(520, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Label lblDir = new Label { Text = "模板目录", Location = new Point(12, 10), AutoSize = true };
            Label lblTemplet = new Label { Text = "模板（勾选后下载）", Location = new Point(190, 10), AutoSize = true };
            lstDir.SetBounds(12, 30, 165, 250);
            lstTemplet.SetBounds(190, 30, 318, 250);
            lstTemplet.CheckOnClick = true;
            lblStatus.SetBounds(12, 290, 496, 30);
            btnDownload.Text = "下载";
            btnDownload.SetBounds(340, 325, 80, 26);
            Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            btnClose.SetBounds(428, 325, 80, 26);
            CancelButton = btnClose;
            Controls.AddRange(new Control[] { lblDir, lblTemplet, lstDir, lstTemplet, lblStatus, btnDownload, btnClose });

            lstDir.SelectedIndexChanged += lstDir_SelectedIndexChanged;
            btnDownload.Click += btnDownload_Click;
            service.GetTempletDirCompleted += service_GetTempletDirCompleted;
            service.GetTempletbyDirCompleted += service_GetTempletbyDirCompleted;
            service.GetFileListCompleted += service_GetFileListCompleted;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblStatus.Text = "正在连接模板服务器…";
            service.GetTempletDirAsync();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            service.Dispose();
            base.OnFormClosed(e);
        }

        private void service_GetTempletDirCompleted(object sender, GetTempletDirCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                lblStatus.Text = "无法连接模板服务器";
                MessageBox.Show("无法连接模板服务器：" + e.Error.Message, "模板更新", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A null result counts as an empty list, and the status then says the server has no
            // template directories.
            lstDir.Items.AddRange(e.Result ?? new string[0]);
            lblStatus.Text = lstDir.Items.Count == 0 ? "服务器上没有模板目录" : "请选择模板目录";
        }

        private void lstDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstTemplet.Items.Clear();
            if (lstDir.SelectedItem != null)
            {
                lblStatus.Text = "正在读取模板列表…";
                // The directory name also serves as the user state, so the reply can be matched to
                // the selection that asked for it.
                service.GetTempletbyDirAsync((string)lstDir.SelectedItem, lstDir.SelectedItem);
            }
        }

        private void service_GetTempletbyDirCompleted(object sender, GetTempletbyDirCompletedEventArgs e)
        {
            // Replies for a directory that is no longer selected are dropped. For example,
            // clicking A then B, with A's answer arriving last, leaves B's list untouched.
            if (!Equals(e.UserState, lstDir.SelectedItem))
            {
                return;
            }
            if (e.Error != null)
            {
                lblStatus.Text = "读取模板列表失败：" + e.Error.Message;
                return;
            }
            lstTemplet.Items.AddRange(e.Result ?? new string[0]);
            lblStatus.Text = "共 " + lstTemplet.Items.Count + " 个模板";
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            string[] names = lstTemplet.CheckedItems.Cast<string>().ToArray();
            if (lstDir.SelectedItem == null || names.Length == 0)
            {
                lblStatus.Text = "请勾选要下载的模板";
                return;
            }
            string dir = (string)lstDir.SelectedItem;
            // Only the last path segment of the directory name is used, so a name like x/y is
            // saved under Templates/y.
            target = Path.Combine(TempleteForm.TemplatesFolder, Path.GetFileName(dir));
            try
            {
                Directory.CreateDirectory(target);
            }
            catch (Exception ex)
            {
                lblStatus.Text = "无法创建模板目录：" + ex.Message;
                return;
            }
            // Disabling the button keeps a second batch from resetting the shared counters while
            // replies are still arriving.
            btnDownload.Enabled = false;
            errors.Clear();
            saved = 0;
            pending = names.Length;
            lblStatus.Text = "正在下载…";
            foreach (string name in names)
            {
                // The template name is passed as the user state so that its reply knows which file
                // to write.
                service.GetFileListAsync(dir, name, name);
            }
        }

        private void service_GetFileListCompleted(object sender, GetFileListCompletedEventArgs e)
        {
            string name = (string)e.UserState;
            try
            {
                if (e.Error != null)
                {
                    // Rethrowing sends service errors into the same catch as file-write errors, so
                    // both are counted as failures.
                    throw e.Error;
                }
                // Only the file-name part of the template name is used, and an existing file with
                // that name is overwritten.
                File.WriteAllBytes(Path.Combine(target, Path.GetFileName(name)), e.Result);
                saved++;
            }
            catch (Exception ex)
            {
                errors.Add(name + "：" + ex.Message);
            }
            // Every reply decrements the count, whether it succeeded or not. With 3 templates
            // checked and one failing, the third reply reports 2 saved plus one error line.
            if (--pending == 0)
            {
                btnDownload.Enabled = true;
                lblStatus.Text = "已下载 " + saved + " 个模板到 " + target + (errors.Count > 0 ? "；失败：" + string.Join("；", errors) : "");
            }
        }
    }
}
