/*
 * Abstract frame for property dialogs. A root flow panel holds any Top blocks, a two-column grid
 * and the button row. Subclasses fill these with Row, Top and Span in their constructors. OK calls
 * TryApply, which runs Check and calls Apply only when Check returns null; otherwise it shows the
 * message and the dialog stays open. OnLoad sizes the window from the root's preferred size, so
 * every control must be added before the form loads.
 */
using System;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 属性对话框的公共外框：两列表格（标签、控件）与确定/取消；确定时先检查输入，有错提示并保持打开，无错才写回对象
    /// </summary>
    public abstract class PropertyDialog : Form
    {
        private readonly FlowLayoutPanel root = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(8) };
        protected readonly TableLayoutPanel grid = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, WrapContents = false, AutoSize = true };
        /// <summary>
        /// 对象的 Isprint（各对话框自己放到表格中的位置）
        /// </summary>
        internal readonly CheckBox chkPrint = new CheckBox { Text = "打印此对象", AutoSize = true };

        protected PropertyDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            root.Controls.Add(grid);
            root.Controls.Add(buttons);
            Controls.Add(root);
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "确定" };
            ok.Click += delegate
            {
                string error = TryApply();
                if (error != null)
                    MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    DialogResult = DialogResult.OK;
            };
            buttons.Controls.Add(cancel);
            // Added after Cancel in a right-to-left flow, so OK appears to the left of Cancel.
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 一行：左边标签，右边控件
        /// </summary>
        protected T Row<T>(string label, T control) where T : Control
        {
            // The grid has two columns and fills cell by cell, so each label–control pair forms
            // one row. Span uses a whole row instead.
            grid.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            grid.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// 放在表格上方的整块控件（如内容来源）
        /// </summary>
        protected T Top<T>(T control) where T : Control
        {
            root.Controls.Add(control);
            // Inserting at the grid's index pushes the grid down, so Top blocks appear above it in
            // the order they were added.
            root.Controls.SetChildIndex(control, root.Controls.IndexOf(grid));
            return control;
        }

        /// <summary>
        /// 占满两列的一行
        /// </summary>
        protected T Span<T>(T control) where T : Control
        {
            grid.Controls.Add(control);
            grid.SetColumnSpan(control, 2);
            return control;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Measured at load time, so every row the subclass added is counted.
            ClientSize = root.PreferredSize;
            base.OnLoad(e);
        }

        /// <summary>
        /// 检查并写回；返回错误提示（null 表示已写回）
        /// </summary>
        internal string TryApply()
        {
            string error = Check();
            if (error == null)
            {
                Apply();
            }
            return error;
        }

        protected abstract string Check();

        protected abstract void Apply();

        /// <summary>
        /// 点（画布单位）与毫米互换，用于尺寸/位置输入框
        /// </summary>
        protected static NumericUpDown MmBox(float dots)
        {
            // A negative dot size uses its absolute value. The result is clamped to 0–1000 mm and
            // shown to one decimal place.
            return new NumericUpDown { DecimalPlaces = 1, Maximum = 1000, Increment = 0.5m, Value = Math.Min(1000m, Math.Max(0m, (decimal)Dpi.DToMX(Math.Abs(dots)))) };
        }

        protected static float Dots(NumericUpDown mm)
        {
            // Returns fractional dots; this method does no rounding.
            return Dpi.MToDX_Float((float)mm.Value);
        }
    }
}
