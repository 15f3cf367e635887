using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DrawTools
{
    /// <summary>
    /// 属性表中 DrawText.TheText 的多行文本编辑器：模态对话框，确定返回新文本，取消保留原值
    /// </summary>
    public class TextEditorBridge : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = value as string ?? "" };
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel bar = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                bar.Controls.Add(ok);
                bar.Controls.Add(cancel);
                form.Controls.Add(box);
                form.Controls.Add(bar);
                form.Text = "文本";
                form.Size = new Size(360, 240);
                form.StartPosition = FormStartPosition.CenterParent;
                form.CancelButton = cancel;
                IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
                return result == DialogResult.OK ? box.Text : value;
            }
        }
    }
}
