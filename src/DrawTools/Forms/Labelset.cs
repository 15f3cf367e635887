/*
 * Label setup dialog with fixed-position controls for width, height, print direction and DDF mode
 * and value. OK calls Apply, refits the zoom, repaints the canvas and calls the main form's
 * SetDataBase before closing with OK. Apply changes direction by repeatedly calling
 * Main_MouseClick, turning the label 90° per call until the target is reached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DrawTools
{
    /// <summary>
    /// 标签设置：宽、高（毫米）、打印方向和 DDF 设置
    /// </summary>
    public class Labelset : Form
    {
        private Main main;
        private LannoLia.MainForm mainForm;
        private NumericUpDown numW = new NumericUpDown { Minimum = 1, Maximum = 1000 };
        private NumericUpDown numH = new NumericUpDown { Minimum = 1, Maximum = 1000 };
        private ComboBox cmbDirect = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private CheckBox chkDDF = new CheckBox { Text = "DDF 模式", AutoSize = true };
        private NumericUpDown numJX = new NumericUpDown { Minimum = 0, Maximum = 32 };

        public Labelset(Main main, LannoLia.MainForm mainForm)
        {
            this.main = main;
            this.mainForm = mainForm;
            DrawArea area = main.drawArea;
            Text = "标签设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 215);
            string[] captions = { "宽度(mm)：", "高度(mm)：", "打印方向：", "DDF 值：" };
            for (int i = 0; i < captions.Length; i++)
            {
                // The fourth caption is shifted down one more row so it sits beside numJX, leaving
                // the DDF check box's row without a caption.
                Controls.Add(new Label { Text = captions[i], Location = new Point(20, 23 + i * 35 + (i == 3 ? 35 : 0)), AutoSize = true });
            }
            numW.SetBounds(120, 20, 150, 23);
            numH.SetBounds(120, 55, 150, 23);
            cmbDirect.SetBounds(120, 90, 150, 23);
            chkDDF.Location = new Point(120, 125);
            numJX.SetBounds(120, 160, 150, 23);
            // Width and height are clamped into 1–1000 and the DDF value into 0–32, because
            // NumericUpDown throws outside its range.
            numW.Value = Math.Max(1, Math.Min(1000, area.W));
            numH.Value = Math.Max(1, Math.Min(1000, area.H));
            cmbDirect.Items.AddRange(new object[] { "0", "90", "180", "270" });
            // The items are the strings 0, 90, 180 and 270, so direct.ToString() selects the
            // matching item.
            cmbDirect.SelectedItem = area.direct.ToString();
            chkDDF.Checked = area._layers.layer.isDDF;
            numJX.Value = Math.Max(0, Math.Min(32, area._layers.layer.ddfJX));
            numJX.Enabled = chkDDF.Checked;
            chkDDF.CheckedChanged += delegate { numJX.Enabled = chkDDF.Checked; };

            Button ok = new Button { Text = "确定", Location = new Point(120, 185) };
            Button cancel = new Button { Text = "取消", Location = new Point(205, 185), DialogResult = DialogResult.Cancel };
            ok.Click += delegate
            {
                // The direction is parsed back from the selected item's text.
                Apply((int)numW.Value, (int)numH.Value, int.Parse(cmbDirect.Text), chkDDF.Checked, (int)numJX.Value);
                main.Zoomadapt();
                main.drawArea.Refresh();
                mainForm.SetDataBase();
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { numW, numH, cmbDirect, chkDDF, numJX, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 方向要变时先按原尺寸转回 0°，再写入标签尺寸和 DDF 设置（图层与 Common 同步），然后按新尺寸写入方向
        /// （与标尺左上角箭头一样每次转 90°，对象随之转动）
        /// </summary>
        internal void Apply(int width, int height, int direct, bool isDDF, int ddfJX)
        {
            DrawArea area = main.drawArea;
            // Bounded at three quarter turns. The loop is skipped when the direction already
            // matches or is already 0, so the label is back at 0° before the size changes.
            for (int i = 0; i < 3 && area.direct != direct && area.direct != 0; i++)
            {
                main.Main_MouseClick(null, null);
            }
            area.W = width;
            area.H = height;
            // The DDF settings go to both the layer and Common, keeping the two in step.
            area._layers.layer.isDDF = Common.isDDF = isDDF;
            area._layers.layer.ddfJX = Common.ddfJX = ddfJX;
            Common.LableWidth = width;
            Common.LableHeight = height;
            // Turns from 0° to the target after the new size is stored, so the rotation uses the
            // new width and height.
            for (int i = 0; i < 3 && area.direct != direct; i++)
            {
                main.Main_MouseClick(null, null);
            }
            area.isEdit = true;
        }
    }
}
