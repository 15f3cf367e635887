/*
 * Appends timestamped entries to a text file beside the executable. Also wraps a string as a
 * read-only property for the property panel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DrawTools.ClassUI
{
    /// <summary>
    /// 程序日志：写在程序目录下的 SystemLogs.txt
    /// </summary>
    public static class SystemLogs
    {
        public static void RecordLogs(Exception ex, string message)
        {
            try
            {
                string path = Path.Combine(Application.StartupPath, "SystemLogs.txt");
                // The message goes on the timestamp line, followed by the full exception text when
                // one is given. Any failure to write is swallowed, so logging never throws.
                File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message
                    + Environment.NewLine + (ex == null ? "" : ex.ToString() + Environment.NewLine));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// 属性栏显示的选中对象说明
    /// </summary>
    public class MyCQ
    {
        private readonly string text;

        public MyCQ(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Makes a PropertyGrid show the value without allowing it to be edited.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string Text
        {
            get { return text; }
        }
    }
}
