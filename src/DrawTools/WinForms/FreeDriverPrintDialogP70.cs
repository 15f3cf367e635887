/*
 * A modal print-settings dialog for a label printer. Load reads the shared settings in Common and
 * the active document's record count to fill the controls: cut mode, darkness, cutter offset,
 * label separation type and record range. On OK, SetPrintDocument writes the control values back
 * into Common and into the PrintDocument passed to the constructor, then the form closes with
 * DialogResult.OK. Cancel and any failure during Load close with DialogResult.Cancel and write
 * nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using LannoLia;

namespace DrawTools.WinForms
{
    /// <summary>
    /// PrintDialog 的摘要说明。
    /// </summary>
    public partial class FreeDriverPrintDialogP70 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only in Load, to get the record count and to test whether the active child uses a
        /// data source.
        /// </summary>
        MainForm mainForm;

        /*** 私有变量定义 ***/
        private PrintDocument printDoc = new PrintDocument();

        #region 私有常量定义

        /// <summary>
        /// If the selected printer entry equals this text, OK closes with Cancel and skips
        /// SetPrintDocument.
        /// </summary>
        private string noPrinterText = "尚未接入打印机";

        #endregion
        /// <summary>
        /// PrintDialogNew默认构造方法
        /// </summary>
        /// <param name="doc">PrintDocument对象，包含要打印的设备信息</param>
        public FreeDriverPrintDialogP70(PrintDocument doc, MainForm _main)
        {
            this.mainForm = _main;
            // The caller's document replaces the field's initial one; SetPrintDocument sets its
            // copies and range and then publishes it as Common.printDocument.
            printDoc = doc;
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        private void PrintDialogNew_Load(object sender, EventArgs e)
        {
            try
            {
                dropName.Items.Add("brimera Printer");
                // Selecting index 0 keeps dropName.SelectedItem non-null, which btnOK_Click relies
                // on.
                dropName.SelectedIndex = 0;
                // A CutMode outside 0..4 checks no radio, so SetPrintDocument then leaves
                // Common.CutMode unchanged.
                switch (Common.CutMode)
                {
                    case 0:
                        rb_m0.Checked = true;
                        break;
                    case 1:
                        rb_m1.Checked = true;
                        break;
                    case 2:
                        rb_m2.Checked = true;
                        break;
                    case 3:
                        rb_m3.Checked = true;
                        break;
                    case 4:
                        rb_m4.Checked = true;
                        break;
                    default:
                        break;

                }
                // A Heidu outside the control's 1..20 range makes NumericUpDown throw
                // ArgumentOutOfRangeException, which the catch below turns into an error message
                // and a cancelled dialog.
                dr_heidu.Value = Common.Heidu;
                // SetPrintDocument clamps the stored offset to ±127 units, so the list spans ±127
                // divided by the unit factor (12 for 300x300, else 8): 127/12 = 10.6 and 127/8 =
                // 15.9.
                double length = Math.Round(0x7f / (Common.dpiType == Common.DpiType.DPI300_300 ? 12d : 8d), 1);
                // Each value is formatted to one decimal, so the items form a 0.1-step list such
                // as -15.9 … 15.9.
                for (double i = -length; i <= length; i += 0.1)
                {
                    cutterDeviation.Items.Add(i.ToString("#0.0"));
                }
                // Converts the stored units back to the displayed value, e.g. 25 at factor 8 is
                // 3.125, which becomes "3.1"; at factor 12 it is 2.083, which becomes "2.1".
                string offsetText=Math.Round((decimal)Common.CutterDeviation / (Common.dpiType == Common.DpiType.DPI300_300 ? 12 : 8), 1, MidpointRounding.AwayFromZero).ToString("#0.0");
                cutterDeviation.Text = offsetText;
                cutterDeviation.SelectedItem = offsetText;
                // The offset stays editable only for connection types 2, 5 and 6.
                if (Common.ConnectPrinterType != 5 && Common.ConnectPrinterType != 2 && Common.ConnectPrinterType!=6)
                {
                    cutterDeviation.Enabled = false;
                }
                // Stays 0 when there is no active MDI child; otherwise it is the data total plus
                // one.
                int count = 0;

                if (mainForm != null && mainForm.ActiveMdiChild != null)
                {
                    count = this.mainForm.getDataTotalCount((Main)mainForm.ActiveMdiChild) + 1;
                }

                if (mainForm.isUseDataSource((Main)mainForm.ActiveMdiChild))
                {

					label8.Visible = true;
                    label8.Text = label8.Text.Replace("%N%", count.ToString());
                    rdSelect.Enabled = true;
                    rdSelect.Checked = true;
                    rdAll.Enabled = false;
                    rdAll.Checked = false;
                    // Above 9999 the end sits at the designer maximum. Otherwise Value is set
                    // before the maximums are lowered to count, so the value never exceeds a
                    // bound.
                    if (count > numEnd.Maximum)
                    {
                        numEnd.Value = numEnd.Maximum;
                    }
                    else
                    {
                        numEnd.Value = count;
                        numEnd.Maximum = count;
                        numStart.Maximum = count;
                    }

                    // Resumes after the last printed record, e.g. NumStart 51 with count 100
                    // starts at 51; with count 40 the start falls back to 1.
                    if ((Common.NumStart != 1) && Common.NumStart <= count)
                    {
                        numStart.Value = Common.NumStart;
                    }
                    else
                    {
                        numStart.Value = 1;
                    }
                }
                // 0 selects the gap radio (Tag "0") and any other value selects black mark (Tag
                // "1"), matching what SetPrintDocument stores.
                if (Common.TestLabelMode == 0)
                {
                    radioButton1.Checked = true;
                }
                else
                {
                    radioButton2.Checked = true;
                }

                numAgain.LostFocus += new EventHandler(numAgain_LostFocus);
                numStart.LostFocus += new EventHandler(numStart_LostFocus);
                numEnd.LostFocus += new EventHandler(numEnd_LostFocus);
            }
            catch
            {
                // Any exception during loading ends the dialog as cancelled.
                MessageBox.Show("操作打印窗体异常！", "错误");
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
        /// <summary>
        /// 获取所有对话框输入的信息，并且设置PrintDocument对象的配置信息
        /// </summary>
        private void SetPrintDocument()
        {
            //Receive 设置切纸模式
            if (rb_m0.Checked)
            {
                Common.CutMode = 0;//撕纸
            }
            else if (rb_m1.Checked)
            {
                Common.CutMode = 1;//走纸
            }
            else if (rb_m2.Checked)
            {
                Common.CutMode = 2;//B3一次
            }
            else if (rb_m3.Checked)
            {
                Common.CutMode = 3;//B3
            }
            else if (rb_m4.Checked)
            {
                Common.CutMode = 4;//B3<
            }
            //接收切刀偏移量
            float offsetMm=0;
            // If parsing fails, offsetMm is 0, so the offset is stored as 0.
            float.TryParse(cutterDeviation.Text, out offsetMm);
            if (Common.dpiType == Common.DpiType.DPI300_300)
            {
                // Example: "2.1" times 12 is 25.2, stored as 25; "-3.0" times 8 is stored as -24.
                Common.CutterDeviation = (int)Math.Round(offsetMm * 12, MidpointRounding.AwayFromZero);
            }
            else
            {
                Common.CutterDeviation = (int)Math.Round(offsetMm * 8, MidpointRounding.AwayFromZero);
            }
            // Keeps the offset within ±127, e.g. 20.0 at factor 8 is 160 and is stored as 127.
            if (Common.CutterDeviation > 0x7f)
            {
                Common.CutterDeviation = 0x7f;
            }
            if (Common.CutterDeviation < -0x7f)
            {
                Common.CutterDeviation =-0x7f;
            }
            //常规打印设计
            short copies;
            copies = short.Parse(numAgain.Value.ToString());
            //dd方式打印会传入份数
            if (Common.isDDF)
            {
                // Packs the ddfJX value in the thousands with the copies below, e.g. ddfJX 3 and 5
                // copies gives 3005. The result must fit in a short, or short.Parse throws
                // OverflowException.
                copies = short.Parse((Common.ddfJX * 1000 + copies).ToString());
                Common.ddfCount = copies;
            }
            // rdSelect is enabled only on Load's data-source path. There, total pages come from
            // the range end or, if range is unchecked, from the copy count. Otherwise they come
            // from numEnd, which stays at its default of 1.
            if(rdSelect.Enabled)
            {
                if(rdSelect.Checked)
                {
                    Common.totalPages=int.Parse(numEnd.Value.ToString());
                }else
                {
                    Common.totalPages=int.Parse(numAgain.Value.ToString());
                }
                printDoc.PrinterSettings.Copies = copies;
            }else
            {
                Common.totalPages=int.Parse(numEnd.Value.ToString());
                printDoc.PrinterSettings.Copies = copies;
            }
            // Any state other than rdAll checked, including neither radio checked, gives
            // SomePages.
            printDoc.PrinterSettings.PrintRange = rdAll.Checked ? PrintRange.AllPages : PrintRange.SomePages;
            Common.printDocument = printDoc;

            Common.startPage  = int.Parse(numStart.Value.ToString());

            Common.againCount=int.Parse(numAgain.Value.ToString());
            int hd = int.Parse(dr_heidu.Value.ToString());
            // Keeps darkness within the 1..20 range that dr_heidu also enforces.
            if (hd > 20)
            {
                hd = 20;
            }
            if (hd < 1)
            {
                hd = 1;
            }
            Common.Heidu = hd;
            // Remembers the record after this run's end, e.g. end 50 gives 51, which Load offers
            // as the next start.
            Common.NumStart = int.Parse(numEnd.Value.ToString())+1;
            //1触发方式
            if (rb_m0.Checked)
            {
                // Only the first two cut modes set qzModel; the other modes leave its previous
                // value.
                Common.qzModel=0;
            }
            else if (rb_m1.Checked)
            {
                Common.qzModel = 1;
            }
            if (radioButton1.Checked)
            {
                // The radio Tags hold the numeric mode, so the checked radio's Tag is stored
                // directly.
                Common.TestLabelMode = int.Parse(radioButton1.Tag.ToString());
            }
            if (radioButton2.Checked)
            {
                Common.TestLabelMode = int.Parse(radioButton2.Tag.ToString());
            }
        }

        private void dropName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// No control's Click is wired here; it runs through Alt+P in PrintDialogNew_KeyDown.
        /// </summary>
        private void btnAttribute_Click(object sender, EventArgs e)
        {
            if (printDoc.PrinterSettings.IsValid ) // 是否有效的打印机
            {
                PrinterHelper.GetPrinterInfo.ShowDocumentPropertiesDialog(printDoc);
            }
            else
            {
                MessageBox.Show("获取打印机失败！", "错误");
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This relies on Load having selected an item; a null SelectedItem would throw here.
            if (dropName.SelectedItem.ToString().Trim().Equals(noPrinterText))
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                SetPrintDocument();
                this.DialogResult = DialogResult.OK;
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// KeyPreview is set on the form, so these Alt shortcuts fire before the focused control
        /// handles the key.
        /// </summary>
        private void PrintDialogNew_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                if (e.KeyCode == Keys.N)
                {
                    dropName.Focus();
                    dropName.BackColor = Color.Blue;
                }
                if (e.KeyCode == Keys.P)
                {
                    this.btnAttribute_Click(sender, e);
                }
                if (e.KeyCode == Keys.O)
                {
                    this.btnOK_Click(sender, e);
                }
                if (e.KeyCode == Keys.C)
                {
                    this.btnCancel_Click(sender, e);
                }
                if (e.KeyCode == Keys.A)
                {
                    this.rdAll.Checked = true;
                }
                if (e.KeyCode == Keys.G)
                {
                    this.rdSelect.Checked = true;
                }
                if (e.KeyCode == Keys.D && this.numAgain.Enabled)
                {
                    this.numAgain.Focus();
                    // Selects all the digits so typing replaces the current number.
                    this.numAgain.Select(0, this.numAgain.Value.ToString().Length);
                }
                if (e.KeyCode == Keys.F && this.numStart.Enabled)
                {
                    this.numStart.Focus();
                    this.numStart.Select(0, this.numStart.Value.ToString().Length);
                }
                if (e.KeyCode == Keys.T && this.numEnd.Enabled)
                {
                    this.numEnd.Focus();
                    this.numEnd.Select(0, this.numEnd.Value.ToString().Length);
                }
            }
        }

        /// <summary>
        /// This runs on both check and uncheck and always enables the range inputs;
        /// rdAll_CheckedChanged always disables them.
        /// </summary>
        private void rdSelect_CheckedChanged(object sender, EventArgs e)
        {
            this.numStart.Enabled = true;
            this.numEnd.Enabled = true;
        }

        private void rdAll_CheckedChanged(object sender, EventArgs e)
        {
            this.numStart.Enabled = false;
            this.numEnd.Enabled = false;
        }

        /// <summary>
        /// The Value getter commits typed text within the bounds. Setting Value to its current
        /// value does nothing, so it is moved to the other bound and back to refresh the display.
        /// Then the start is capped at the end, e.g. start 80 and end 50 give start 50.
        /// </summary>
        void numStart_LostFocus(object sender, EventArgs e)
        {
            decimal value = this.numStart.Value;
            if (value != this.numStart.Minimum)
                this.numStart.Value = this.numStart.Minimum;
            else
                this.numStart.Value = this.numStart.Maximum;
            this.numStart.Value = value;
            if (this.numStart.Value > this.numEnd.Value)
                this.numStart.Value = this.numEnd.Value;
        }

        /// <summary>
        /// Same refresh as for numStart, but a lowered end pulls the start down, e.g. end 30 with
        /// start 40 sets start to 30.
        /// </summary>
        void numEnd_LostFocus(object sender, EventArgs e)
        {
            decimal value = this.numEnd.Value;
            if (value != this.numEnd.Minimum)
                this.numEnd.Value = this.numEnd.Minimum;
            else
                this.numEnd.Value = this.numEnd.Maximum;
            this.numEnd.Value = value;
            if (this.numStart.Value > this.numEnd.Value)
                this.numStart.Value = this.numEnd.Value;
        }

        /// <summary>
        /// Same commit-and-refresh as the range inputs, with no cross-check because copies are
        /// independent of the range.
        /// </summary>
        void numAgain_LostFocus(object sender, EventArgs e)
        {
            decimal value = this.numAgain.Value;
            if (value != this.numAgain.Minimum)
                this.numAgain.Value = this.numAgain.Minimum;
            else
                this.numAgain.Value = this.numAgain.Maximum;
            this.numAgain.Value = value;
        }

        private void numAgain_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}
