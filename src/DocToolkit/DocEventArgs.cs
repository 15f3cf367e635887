/*
 * Event argument types and delegates that DocManager, DragDropManager and MruManager raise to the
 * form. They carry open results, the stream used for load and save, dropped files and the chosen
 * recent file.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace DocToolkit
{
    public delegate void FileDroppedEventHandler(object sender, FileDroppedEventArgs e);
    public delegate void MruFileOpenEventHandler(object sender, MruFileOpenEventArgs e);

    /// <summary>
    /// 打开文件的结果：文件名以及是否成功
    /// </summary>
    public class OpenFileEventArgs : EventArgs
    {
        public OpenFileEventArgs(string fileName, bool succeeded)
        {
            FileName = fileName;
            Succeeded = succeeded;
        }

        public string FileName { get; }
        public bool Succeeded { get; }
    }

    /// <summary>
    /// 保存/读取文档时交给处理程序的格式化器和文件流；处理程序失败时置 Error
    /// </summary>
    public class SerializationEventArgs : EventArgs
    {
        /// <summary>
        /// DocManager opens and closes the stream around the event, so a handler must finish
        /// reading or writing before it returns.
        /// </summary>
        public SerializationEventArgs(IFormatter formatter, Stream stream, string fileName)
        {
            Formatter = formatter;
            SerializationStream = stream;
            FileName = fileName;
        }

        public IFormatter Formatter { get; }
        public Stream SerializationStream { get; }
        public string FileName { get; }
        /// <summary>
        /// DocManager reads this after the handler returns; true makes the load or save count as
        /// failed.
        /// </summary>
        public bool Error { get; set; }
    }

    /// <summary>
    /// 拖放到窗体上的文件列表
    /// </summary>
    public class FileDroppedEventArgs : EventArgs
    {
        public FileDroppedEventArgs(Array fileArray)
        {
            FileArray = fileArray;
        }

        /// <summary>
        /// Filled from the FileDrop data. DragDropManager raises the event only when this holds at
        /// least one entry.
        /// </summary>
        public Array FileArray { get; }
    }

    /// <summary>
    /// 最近文件菜单中被点击的文件
    /// </summary>
    public class MruFileOpenEventArgs : EventArgs
    {
        public MruFileOpenEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
