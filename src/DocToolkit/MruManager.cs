/*
 * Keeps up to ten recent file paths in the registry and mirrors them as numbered items under a
 * menu item. Add and Remove each read the list, edit it, write it back and rebuild the menu.
 * Clicking an item raises MruOpenEvent with its path. Initialize must run first: until then Fill
 * does nothing and the registry key name is unset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DocToolkit
{
    /// <summary>
    /// 最近使用的文件列表：保存在注册表 registryPath\MRU（File1..FileN），显示在菜单项的子菜单中
    /// </summary>
    public class MruManager
    {
        /// <summary>
        /// Caps both the stored and the loaded entries; Load never reads past File10.
        /// </summary>
        private const int MaxFiles = 10;
        private Form owner;
        private ToolStripMenuItem mruItem;
        private ToolStripMenuItem mruParent;
        private string mruKey;

        public event MruFileOpenEventHandler MruOpenEvent;

        public void Initialize(Form owner, ToolStripMenuItem mruItem, ToolStripMenuItem mruParent, string registryPath)
        {
            this.owner = owner;
            this.mruItem = mruItem;
            this.mruParent = mruParent;
            mruKey = registryPath + @"\MRU";
            // 菜单属于主窗体，多个文档窗口共用：只有活动窗口填充它，窗口关闭后撤下自己的菜单项
            mruParent.DropDownOpening += OnParentOpening;
            owner.FormClosed += OnOwnerClosed;
            Fill();
        }

        /// <summary>
        /// An existing entry moves to the top instead of being duplicated, with paths compared
        /// case-insensitively. With ten entries, adding a new path puts it first and drops the
        /// tenth. Re-adding the fifth entry simply moves it to the top.
        /// </summary>
        public void Add(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            List<string> files = Load();
            files.RemoveAll(f => string.Equals(f, file, StringComparison.OrdinalIgnoreCase));
            files.Insert(0, file);
            if (files.Count > MaxFiles)
            {
                files.RemoveRange(MaxFiles, files.Count - MaxFiles);
            }
            Save(files);
            Fill();
        }

        /// <summary>
        /// Matching is also case-insensitive here. An unknown path leaves the list unchanged, but
        /// the list is still rewritten.
        /// </summary>
        public void Remove(string file)
        {
            List<string> files = Load();
            files.RemoveAll(f => string.Equals(f, file, StringComparison.OrdinalIgnoreCase));
            Save(files);
            Fill();
        }

        /// <summary>
        /// Each window has its own manager on the shared menu. Only the active MDI child, or a form
        /// that is not an MDI child, rebuilds the menu. It rebuilds from the registry, so the menu
        /// reflects additions made by any window.
        /// </summary>
        private void OnParentOpening(object sender, EventArgs e)
        {
            if (owner.MdiParent == null || owner.MdiParent.ActiveMdiChild == owner)
            {
                Fill();
            }
        }

        /// <summary>
        /// Detaches from the shared menu so a closed window no longer rebuilds it. Later refills
        /// come from another window's manager.
        /// </summary>
        private void OnOwnerClosed(object sender, FormClosedEventArgs e)
        {
            mruParent.DropDownOpening -= OnParentOpening;
            mruItem.DropDownItems.Clear();
            mruItem.Enabled = false;
        }

        private void Fill()
        {
            if (mruItem == null)
            {
                return;
            }
            mruItem.DropDownItems.Clear();
            List<string> files = Load();
            for (int i = 0; i < files.Count; i++)
            {
                string file = files[i];
                // Items read "1 path", "2 path" and so on. The file variable is declared inside
                // the loop, so each click handler opens its own path.
                ToolStripMenuItem item = new ToolStripMenuItem((i + 1) + " " + file);
                item.Click += (sender, e) => MruOpenEvent?.Invoke(this, new MruFileOpenEventArgs(file));
                mruItem.DropDownItems.Add(item);
            }
            // The item is disabled when there are no entries.
            mruItem.Enabled = files.Count > 0;
        }

        private List<string> Load()
        {
            List<string> files = new List<string>();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(mruKey))
                {
                    // Missing or empty values are skipped, so gaps close up: File1 and File3 alone
                    // load as two entries.
                    for (int i = 1; key != null && i <= MaxFiles; i++)
                    {
                        string file = key.GetValue("File" + i) as string;
                        if (!string.IsNullOrEmpty(file))
                        {
                            files.Add(file);
                        }
                    }
                }
            }
            catch (Exception ex) when (DocManager.IsFileError(ex))
            {
            }
            return files;
        }

        private void Save(List<string> files)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(mruKey))
                {
                    // Every value is deleted before File1..FileN are written, so entries beyond
                    // the new count do not remain.
                    foreach (string name in key.GetValueNames())
                    {
                        key.DeleteValue(name);
                    }
                    for (int i = 0; i < files.Count; i++)
                    {
                        key.SetValue("File" + (i + 1), files[i]);
                    }
                }
            }
            catch (Exception ex) when (DocManager.IsFileError(ex))
            {
            }
        }
    }
}
