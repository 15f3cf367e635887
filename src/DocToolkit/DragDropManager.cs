/*
 * Makes a form accept files dragged onto it and raises FileDroppedEvent with the dropped paths
 * once the drop has finished.
 */
using System;
using System.Windows.Forms;

namespace DocToolkit
{
    /// <summary>
    /// 让窗体接受文件拖放，放下后引发 FileDroppedEvent
    /// </summary>
    public class DragDropManager
    {
        public event FileDroppedEventHandler FileDroppedEvent;

        public DragDropManager(Form owner)
        {
            owner.AllowDrop = true;
            owner.DragEnter += (sender, e) =>
            {
                // Copy is offered only for file lists; any other dragged data is refused.
                e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            };
            owner.DragDrop += (sender, e) =>
            {
                Array files = e.Data.GetData(DataFormats.FileDrop) as Array;
                // A missing or empty list is ignored and raises nothing.
                if (files != null && files.Length > 0)
                {
                    // 拖放结束后再打开，避免打开时的对话框卡住拖放源程序
                    owner.BeginInvoke((Action)(() => FileDroppedEvent?.Invoke(this, new FileDroppedEventArgs(files))));
                }
            };
        }
    }
}
