/*
 * Tracks the current document path and drives new, open and save. It shows the file dialogs, opens
 * a FileStream, and passes it with a BinaryFormatter to LoadEvent or SaveEvent handlers, which do
 * the actual reading and writing. Success is judged by the handler's Error flag and by any file
 * error caught here. Only on success do the path, the window title and the last-used folder
 * change. The last folder is stored in the current-user registry key named by
 * DocManagerData.RegistryPath.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DocToolkit
{
    /// <summary>
    /// DocManager 的设置：所属窗体、是否更新标题、对话框过滤器、新文档名、保存设置的注册表路径
    /// </summary>
    public class DocManagerData
    {
        public Form FormOwner { get; set; }
        public bool UpdateTitle { get; set; }
        public string FileDialogFilter { get; set; }
        public string NewDocName { get; set; }
        public string RegistryPath { get; set; }
    }

    /// <summary>
    /// 文档管理：保存当前文件名，负责新建、打开、保存文档（打开/保存对话框、二进制序列化事件）和文件类型注册
    /// </summary>
    public class DocManager
    {
        public enum SaveType
        {
            Save,
            SaveAs
        }

        private const string FolderValue = "LastFolder";
        private readonly DocManagerData data;
        private string fileName;    // 当前文档的完整路径；新文档为 null

        public event SaveEventHandler SaveEvent;
        public event LoadEventHandler LoadEvent;
        public event OpenFileEventHandler OpenEvent;
        public event EventHandler ClearEvent;
        public event EventHandler DocChangedEvent;

        public DocManager(DocManagerData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Order matters: ClearEvent lets handlers empty the drawing first, then the path is
        /// dropped so the title falls back to NewDocName. Always returns true.
        /// </summary>
        public bool NewDocument()
        {
            ClearEvent?.Invoke(this, EventArgs.Empty);
            fileName = null;
            DocChangedEvent?.Invoke(this, EventArgs.Empty);
            UpdateTitle();
            return true;
        }

        /// <summary>
        /// A null or empty file shows the open dialog, starting in the last folder. Cancelling
        /// returns false without raising any event.
        /// </summary>
        public bool OpenDocument(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = data.FileDialogFilter;
                    dlg.InitialDirectory = LastFolder;
                    if (dlg.ShowDialog(data.FormOwner) != DialogResult.OK)
                    {
                        return false;
                    }
                    file = dlg.FileName;
                }
            }
            // 不引发 ClearEvent：LoadEvent 会整体替换图层，读取失败时保留原文档
            bool ok = false;
            try
            {
                using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    SerializationEventArgs args = new SerializationEventArgs(new BinaryFormatter(), stream, file);
                    LoadEvent?.Invoke(this, args);
                    ok = !args.Error;
                }
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                // Only file-type errors are caught and shown. Any other exception from the stream
                // or a handler propagates, and OpenEvent is then not raised.
                ShowError("打开文件操作失败，文件名：", file, ex);
            }
            // Raised for success and for a reported failure alike; ok tells which.
            OpenEvent?.Invoke(this, new OpenFileEventArgs(file, ok));
            if (ok)
            {
                fileName = file;
                // Stores the folder of the full path, so a relative file name still records an
                // absolute folder.
                LastFolder = Path.GetDirectoryName(Path.GetFullPath(file));
                DocChangedEvent?.Invoke(this, EventArgs.Empty);
                UpdateTitle();
            }
            return ok;
        }

        public bool SaveDocument(SaveType type)
        {
            string file = fileName;
            // Save reuses the current path. SaveAs, or a document never saved, asks for a name.
            if (type == SaveType.SaveAs || file == null)
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = data.FileDialogFilter;
                    // A non-empty folder in SetSavePath.Folder takes precedence over the
                    // registry's last folder.
                    dlg.InitialDirectory = DrawTools.SetSavePath.Folder.Length > 0 ? DrawTools.SetSavePath.Folder : LastFolder;
                    dlg.FileName = DisplayName;
                    if (dlg.ShowDialog(data.FormOwner) != DialogResult.OK)
                    {
                        return false;
                    }
                    file = dlg.FileName;
                }
            }
            try
            {
                // FileMode.Create truncates an existing file before the handler writes to it.
                using (Stream stream = new FileStream(file, FileMode.Create, FileAccess.Write))
                {
                    SerializationEventArgs args = new SerializationEventArgs(new BinaryFormatter(), stream, file);
                    SaveEvent?.Invoke(this, args);
                    if (args.Error)
                    {
                        // When the handler reports an error, the current path and title stay as
                        // they were.
                        return false;
                    }
                }
            }
            catch (Exception ex) when (IsFileError(ex))
            {
                // File errors are shown and reported as false. Other exception types propagate.
                ShowError("保存文件操作失败，文件名：", file, ex);
                return false;
            }
            fileName = file;
            LastFolder = Path.GetDirectoryName(Path.GetFullPath(file));
            UpdateTitle();
            return true;
        }

        /// <summary>
        /// 在当前用户的注册表中登记扩展名与打开命令 "exe" "%1"，可重复调用，不抛异常
        /// </summary>
        public bool RegisterFileType(string fileExtension, string progId, string description)
        {
            try
            {
                using (RegistryKey classes = Registry.CurrentUser.CreateSubKey(@"Software\Classes"))
                {
                    // The extension is accepted with or without a leading dot: "lbl" and ".lbl"
                    // both create the ".lbl" key, whose default value points at progId.
                    using (RegistryKey key = classes.CreateSubKey("." + fileExtension.TrimStart('.')))
                    {
                        key.SetValue("", progId);
                    }
                    using (RegistryKey key = classes.CreateSubKey(progId))
                    {
                        key.SetValue("", description);
                    }
                    using (RegistryKey key = classes.CreateSubKey(progId + @"\shell\open\command"))
                    {
                        key.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Every exception ends here as false, not only file errors.
                return false;
            }
        }

        private string DisplayName
        {
            // A saved file shows only its name, without the directory. A new document shows
            // NewDocName.
            get { return fileName == null ? data.NewDocName : Path.GetFileName(fileName); }
        }

        private void UpdateTitle()
        {
            if (data.UpdateTitle && data.FormOwner != null)
            {
                data.FormOwner.Text = DisplayName;
            }
        }

        private void ShowError(string message, string file, Exception ex)
        {
            // The text is the prefix, then the file path, then the exception's message on a new
            // line. The product name is the caption.
            MessageBox.Show(data.FormOwner, message + file + "\n原因：" + ex.Message, Application.ProductName);
        }

        /// <summary>
        /// Returns an empty string whenever the key or value is missing or unreadable. Failed
        /// writes are ignored, so neither direction throws for file-type errors.
        /// </summary>
        private string LastFolder
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(data.RegistryPath))
                    {
                        return key?.GetValue(FolderValue) as string ?? "";
                    }
                }
                catch (Exception ex) when (IsFileError(ex))
                {
                    return "";
                }
            }
            set
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(data.RegistryPath))
                    {
                        key.SetValue(FolderValue, value);
                    }
                }
                catch (Exception ex) when (IsFileError(ex))
                {
                }
            }
        }

        /// <summary>
        /// Stream and registry calls report bad names, bad paths and access problems through these
        /// types. ArgumentNullException, raised for a null path, is included because it derives
        /// from ArgumentException.
        /// </summary>
        internal static bool IsFileError(Exception ex)
        {
            return ex is IOException || ex is UnauthorizedAccessException || ex is SecurityException
                || ex is ArgumentException || ex is NotSupportedException;
        }
    }
}
