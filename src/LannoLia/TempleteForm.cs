/*
 * Lists the .ctm and .ctl files found anywhere under the program's Templates folder and at the top
 * level of the configured save folder. Each item is tagged with its full path and gets a preview
 * icon when a matching resource image exists. A double-click, OK or Browse passes the path to
 * Choose, which records it on the owning MainForm and sets Common.TempletType to 1 for files under
 * Templates or 0 otherwise, before the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DrawTools;

namespace LannoLia
{
    /// <summary>
    /// 模板选择：列出程序 Templates 目录（含下载的子目录）与保存目录中的 .ctm/.ctl，或浏览任意标签文件
    /// </summary>
    public class TempleteForm : Form
    {
        private MainForm owner;
        private ListView list = new ListView();

        internal static string TemplatesFolder
        {
            get { return Path.Combine(Application.StartupPath, "Templates"); }
        }

        public TempleteForm(MainForm owner)
        {
            this.owner = owner;
            // The owner's path is cleared when the dialog is built, so cancelling leaves it empty
            // instead of keeping an earlier choice.
            owner.OpenTempletPath = "";
            Text = "选择模板";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(560, 400);
            list.SetBounds(12, 12, 536, 340);
            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            list.MultiSelect = false;
            list.Sorting = SortOrder.Ascending;
            list.LargeImageList = new ImageList { ImageSize = new Size(64, 64), ColorDepth = ColorDepth.Depth32Bit };
            list.DoubleClick += delegate { Ok(); };
            foreach (string f in TemplateFiles())
            {
                ListViewItem item = list.Items.Add(Path.GetFileNameWithoutExtension(f));
                // Tag holds the full path for Choose and also serves as the tooltip; the item text
                // is the bare file name, which is what the list sorts by.
                item.Tag = item.ToolTipText = f;
                try
                {
                    // The preview is looked up as a resource named after the file name plus
                    // _Template. Files without such a resource get no image, and lookup errors are
                    // ignored.
                    Image img = DrawTools.Properties.Resources.ResourceManager.GetObject(item.Text + "_Template") as Image;
                    if (img != null)
                    {
                        // The full path is the image key, and paths are unique in the list, so
                        // same-named files in different folders get separate images.
                        list.LargeImageList.Images.Add(f, img);
                        item.ImageKey = f;
                    }
                }
                catch (Exception)
                {
                }
            }
            list.ShowItemToolTips = true;

            Button browse = new Button { Text = "浏览…", Location = new Point(12, 365) };
            Button ok = new Button { Text = "确定", Location = new Point(392, 365), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "取消", Location = new Point(473, 365), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            browse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            browse.Click += delegate
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = "标签文件(*.ctm;*.ctl)|*.ctm;*.ctl" })
                {
                    // The dialog starts in the save folder when one is set, otherwise in
                    // Templates.
                    dlg.InitialDirectory = SetSavePath.Folder.Length > 0 ? SetSavePath.Folder : TemplatesFolder;
                    if (dlg.ShowDialog(this) == DialogResult.OK && Choose(dlg.FileName))
                    {
                        DialogResult = DialogResult.OK;
                    }
                }
            };
            ok.Click += delegate { Ok(); };
            Controls.AddRange(new Control[] { list, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Ok()
        {
            // With nothing selected, an empty path is passed and Choose rejects it, so the user is
            // prompted and the dialog stays open.
            if (!Choose(list.SelectedItems.Count > 0 ? (string)list.SelectedItems[0].Tag : ""))
            {
                MessageBox.Show("请选择一个模板！", "提示");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 记下选中的文件；随程序提供的模板（Templates 目录下）标记为新模板，保存时须另存
        /// </summary>
        internal bool Choose(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            owner.OpenTempletPath = path;
            // The trailing separator keeps a sibling folder such as TemplatesOld from counting as
            // inside Templates.
            string root = Path.GetFullPath(TemplatesFolder) + Path.DirectorySeparatorChar;
            // This is a case-insensitive prefix test on full paths: a file in Templates\sub gives
            // 1, and a file in the save folder gives 0.
            Common.TempletType = Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            return true;
        }

        internal static List<string> TemplateFiles()
        {
            List<string> files = new List<string>();
            // Because entries are deduplicated by full path, a file reachable from both folders
            // appears only once.
            AddFiles(files, TemplatesFolder, SearchOption.AllDirectories);
            AddFiles(files, SetSavePath.Folder, SearchOption.TopDirectoryOnly);
            return files;
        }

        private static void AddFiles(List<string> files, string dir, SearchOption option)
        {
            try
            {
                // An empty or missing folder adds nothing, and an IO error while enumerating is
                // swallowed, keeping whatever had been added before it.
                if (dir.Length == 0 || !Directory.Exists(dir))
                {
                    return;
                }
                foreach (string f in Directory.GetFiles(dir, "*", option))
                {
                    // Extensions are lower-cased first, so .CTM also matches.
                    string ext = Path.GetExtension(f).ToLowerInvariant();
                    string full = Path.GetFullPath(f);
                    if ((ext == ".ctm" || ext == ".ctl") && !files.Contains(full))
                    {
                        files.Add(full);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
