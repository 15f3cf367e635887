/*
 * Shows a print dialog where the user picks a local printer, a print range and a label count, then
 * writes those choices into the PrintDocument passed in and into static fields on Common. Load
 * fills the printer list, preselects the printer remembered in Common.defaultPrinter, and, when
 * the active MDI child uses a data source, switches the dialog to a record range limited by the
 * record count. Picking a printer refreshes the status, driver and port labels and stores that
 * printer back into Common.defaultPrinter. On OK, SetPrintDocument sets the printer, copies,
 * range, start page and the count used for driverless printing, and stores the page after the
 * range end in Common.NumStart as the next default start. Handlers on focus loss re-apply each
 * NumericUpDown value so typed text is committed within its range.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.ComponentModel;
using PrinterHelper;
using MyControls;

/// <summary>
/// 自定义打印窗体
/// </summary>
namespace DrawTools.WinForms
{
    public class PrintDialogNew : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button btnOK;
        private Button btnCancel;
        private Label label1;
        private Label label4;
        private Label label3;
        private Label label2;
        private Button btnAttribute;
        private ComboBox dropName;
        private Label label7;
        private Label label6;
        private Label label5;
        private RadioButton rdSelect;
        private RadioButton rdAll;
        private NumericUpDown numCount;
        private NumericUpDown numAgain;
        private NumericUpDown numCopy;
        private Label label8;
        private NumericUpDown numEnd;
        private Label label10;
        private GroupBox groupBox4;
        private MyLabel myLabel1;
        private Label txtPort;
        private Label txtType;
        private Label txtStatus;
        private Label label9;
        private NumericUpDown numStart;
        /// <summary>
        /// Replaced by the document passed to the constructor; on OK this object gets the chosen
        /// printer, copies and range and is also stored in Common.printDocument.
        /// </summary>
        private PrintDocument printDoc = new PrintDocument();
        /// <summary>
        /// Placeholder that Load adds when no local printer is found; OK and the settings button
        /// compare the selection against it, so it must never equal a real printer name.
        /// </summary>
        private string noPrinterText = "尚未接入打印机";
        /// <summary>
        /// Supplies the active MDI child, its record count and whether it uses a data source; Load
        /// reads it to set up the print range.
        /// </summary>
        private LannoLia.MainForm mainForm;
        public PrintDialogNew(PrintDocument doc, LannoLia.MainForm _main)
        {
            mainForm = _main;
            this.printDoc = doc;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintDialogNew));
            this.groupBox1 = new GroupBox();
            this.txtPort = new Label();
            this.txtType = new Label();
            this.txtStatus = new Label();
            this.btnAttribute = new Button();
            this.dropName = new ComboBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.numEnd = new NumericUpDown();
            this.label10 = new Label();
            this.label9 = new Label();
            this.numStart = new NumericUpDown();
            this.label8 = new Label();
            this.rdSelect = new RadioButton();
            this.rdAll = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.numAgain = new NumericUpDown();
            this.numCopy = new NumericUpDown();
            this.numCount = new NumericUpDown();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.groupBox4 = new GroupBox();
            this.myLabel1 = new MyLabel(this.components);
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.numEnd)).BeginInit();
            ((ISupportInitialize)(this.numStart)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.numAgain)).BeginInit();
            ((ISupportInitialize)(this.numCopy)).BeginInit();
            ((ISupportInitialize)(this.numCount)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPort);
            this.groupBox1.Controls.Add(this.txtType);
            this.groupBox1.Controls.Add(this.txtStatus);
            this.groupBox1.Controls.Add(this.btnAttribute);
            this.groupBox1.Controls.Add(this.dropName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(515, 110);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "打印机";
            // 
            // txtPort
            // 
            this.txtPort.AutoSize = true;
            this.txtPort.Location = new Point(68, 86);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new Size(29, 12);
            this.txtPort.TabIndex = 8;
            this.txtPort.Text = "未知";
            // 
            // txtType
            // 
            this.txtType.AutoSize = true;
            this.txtType.Location = new Point(68, 66);
            this.txtType.Name = "txtType";
            this.txtType.Size = new Size(29, 12);
            this.txtType.TabIndex = 7;
            this.txtType.Text = "未知";
            // 
            // txtStatus
            // 
            this.txtStatus.AutoSize = true;
            this.txtStatus.Location = new Point(68, 46);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new Size(29, 12);
            this.txtStatus.TabIndex = 6;
            this.txtStatus.Text = "未知";
            // 
            // btnAttribute
            // 
            this.btnAttribute.Location = new Point(410, 20);
            this.btnAttribute.Name = "btnAttribute";
            this.btnAttribute.Size = new Size(75, 23);
            this.btnAttribute.TabIndex = 5;
            this.btnAttribute.Text = "设置(P)...";
            this.btnAttribute.UseVisualStyleBackColor = true;
            this.btnAttribute.Click += new EventHandler(this.btnAttribute_Click);
            // 
            // dropName
            // 
            this.dropName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dropName.FormattingEnabled = true;
            this.dropName.Location = new Point(70, 20);
            this.dropName.Name = "dropName";
            this.dropName.Size = new Size(280, 20);
            this.dropName.TabIndex = 4;
            this.dropName.SelectedIndexChanged += new EventHandler(this.dropName_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 85);
            this.label4.Name = "label4";
            this.label4.Size = new Size(35, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "位置:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 65);
            this.label3.Name = "label3";
            this.label3.Size = new Size(35, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "类型:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(10, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "状态:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称(N):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.numEnd);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.numStart);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.rdSelect);
            this.groupBox2.Controls.Add(this.rdAll);
            this.groupBox2.Location = new Point(12, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(256, 110);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "打印范围";
            // 
            // numEnd
            // 
            this.numEnd.Enabled = false;
            this.numEnd.Location = new Point(172, 81);
            this.numEnd.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numEnd.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numEnd.Name = "numEnd";
            this.numEnd.Size = new Size(60, 21);
            this.numEnd.TabIndex = 6;
            this.numEnd.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(125, 85);
            this.label10.Name = "label10";
            this.label10.Size = new Size(41, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "到(T):";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(12, 85);
            this.label9.Name = "label9";
            this.label9.Size = new Size(41, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "从(F):";
            // 
            // numStart
            // 
            this.numStart.Enabled = false;
            this.numStart.Location = new Point(59, 81);
            this.numStart.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numStart.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numStart.Name = "numStart";
            this.numStart.Size = new Size(60, 21);
            this.numStart.TabIndex = 3;
            this.numStart.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(110, 58);
            this.label8.Name = "label8";
            this.label8.Size = new Size(95, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "共有 %N% 条记录";
            this.label8.Visible = false;
            // 
            // rdSelect
            // 
            this.rdSelect.AutoSize = true;
            this.rdSelect.Enabled = false;
            this.rdSelect.Location = new Point(12, 56);
            this.rdSelect.Name = "rdSelect";
            this.rdSelect.Size = new Size(89, 16);
            this.rdSelect.TabIndex = 1;
            this.rdSelect.Text = "指定范围(G)";
            this.rdSelect.UseVisualStyleBackColor = true;
            this.rdSelect.CheckedChanged += new EventHandler(this.rdSelect_CheckedChanged);
            // 
            // rdAll
            // 
            this.rdAll.AutoSize = true;
            this.rdAll.Checked = true;
            this.rdAll.Location = new Point(12, 26);
            this.rdAll.Name = "rdAll";
            this.rdAll.Size = new Size(89, 16);
            this.rdAll.TabIndex = 0;
            this.rdAll.TabStop = true;
            this.rdAll.Text = "默认打印(A)";
            this.rdAll.UseVisualStyleBackColor = true;
            this.rdAll.CheckedChanged += new EventHandler(this.rdAll_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.numAgain);
            this.groupBox3.Controls.Add(this.numCopy);
            this.groupBox3.Controls.Add(this.numCount);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Location = new Point(274, 129);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(253, 110);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "打印份数";
            // 
            // numAgain
            // 
            this.numAgain.Location = new Point(75, 80);
            this.numAgain.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numAgain.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAgain.Name = "numAgain";
            this.numAgain.Size = new Size(60, 21);
            this.numAgain.TabIndex = 5;
            this.numAgain.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numAgain.Visible = false;
            // 
            // numCopy
            // 
            this.numCopy.Location = new Point(75, 50);
            this.numCopy.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numCopy.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopy.Name = "numCopy";
            this.numCopy.Size = new Size(60, 21);
            this.numCopy.TabIndex = 4;
            this.numCopy.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCopy.Visible = false;
            // 
            // numCount
            // 
            this.numCount.Location = new Point(75, 50);
            this.numCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.numCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numCount.Name = "numCount";
            this.numCount.Size = new Size(60, 21);
            this.numCount.TabIndex = 3;
            this.numCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(16, 55);
            this.label7.Name = "label7";
            this.label7.Size = new Size(53, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "拷贝(E):";
            this.label7.Visible = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(16, 85);
            this.label6.Name = "label6";
            this.label6.Size = new Size(53, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "份数(D):";
            this.label6.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(16, 55);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "数量(Q):";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.myLabel1);
            this.groupBox4.Location = new Point(141, 13);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(105, 92);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "说明";
            // 
            // myLabel1
            // 
            this.myLabel1.LineDistance = 5;
            this.myLabel1.Location = new Point(5, 20);
            this.myLabel1.Name = "myLabel1";
            this.myLabel1.Size = new Size(94, 37);
            this.myLabel1.TabIndex = 9;
            this.myLabel1.Text = "myLabel1";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(371, 247);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定(O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(452, 247);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // PrintDialogNew
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(539, 282);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintDialogNew";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "打印";
            this.Load += new EventHandler(this.PrintDialogNew_Load);
            this.KeyDown += new KeyEventHandler(this.PrintDialogNew_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.numEnd)).EndInit();
            ((ISupportInitialize)(this.numStart)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.numAgain)).EndInit();
            ((ISupportInitialize)(this.numCopy)).EndInit();
            ((ISupportInitialize)(this.numCount)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private void PrintDialogNew_Load(object sender, EventArgs e)
        {
            try
            {
                //获取本地打印机名称
                List<string> printerList = GetPrinterInfo.GetLocalPrinter();
                // A null or empty list still leaves one entry (the placeholder), so later reads of
                // SelectedItem have an item to use.
                if (printerList != null && printerList.Count > 0)
                {
                    foreach (string printerName in printerList)
                    {
                        dropName.Items.Add(printerName);
                    }
                }
                else
                {
                    dropName.Items.Add(noPrinterText);
                }

                //如果默认打印机存在，则展示默认打印机
                if (dropName.Items.Contains(Common.defaultPrinter))
                {
                    // Selecting an item raises SelectedIndexChanged, which already fills the
                    // printer labels for that printer.
                    dropName.SelectedItem = Common.defaultPrinter;
                }
                else if (dropName.Items.Count > 0)
                {
                    //如果不存在，则选择第一个打印机
                    dropName.SelectedIndex = 0;
                }


                #region 处理打印范围

                #region 处理数据源记录
                //存在数据源
                int data_count = 0;
                if (mainForm != null &&
                    mainForm.ActiveMdiChild != null)
                {
                    // The count used is one more than getDataTotalCount returns: a return of 9
                    // shows "共有 10 条记录" and allows an end of 10.
                    data_count = mainForm.getDataTotalCount((Main)mainForm.ActiveMdiChild) + 1;
                }

                //如果包含数据源，则打印范围可以选择部分打印
                if (mainForm.isUseDataSource((Main)mainForm.ActiveMdiChild))
                {
                    // Checking rdSelect runs rdSelect_CheckedChanged, which enables the start and
                    // end boxes, resets the quantity to 1 and disables it, so only the record
                    // range decides how much is printed.
                    label8.Visible = true;
                    int endValue =  data_count;
                    label8.Text = label8.Text.Replace("%N%", endValue.ToString());
                    rdSelect.Enabled = true;
                    rdSelect.Checked = true;
                    rdAll.Enabled = false;
                    rdAll.Checked = false;

                    // NumericUpDown maxima are 9999. Above that the end is held at 9999 and the
                    // maxima stay as they are; otherwise every maximum shrinks to the record
                    // count. For example, 50 records give end = 50 and maxima of 50 for start, end
                    // and quantity.
                    if (endValue > numEnd.Maximum)
                    {
                        numEnd.Value = numEnd.Maximum;
                    }
                    else
                    {
                        numEnd.Value = endValue;
                        numEnd.Maximum = endValue;
                        numStart.Maximum = endValue;
                        numCount.Maximum = endValue;
                    }
                    // Common.NumStart holds the page after the last printed range end. It is used
                    // only when it is not 1 and still within the record count; otherwise printing
                    // starts at record 1.
                    if (Common.NumStart != 1 && Common.NumStart <= data_count)
                    {
                        numStart.Value = Common.NumStart;
                    }
                    else
                    {
                        numStart.Value = 1;
                    }
                }
                #endregion

                #region 打印范围事件处理,过渡性解决值的大小错误问题
                //打印范围事件处理,过渡性解决值的大小错误问题
                numCount.LostFocus += new EventHandler(numCount_LostFocus);
                // LostFocus and GotFocus are not available in the designer, so they are wired up
                // here once the form loads.
                numCopy.LostFocus += new EventHandler(numCopy_LostFocus);
                numAgain.LostFocus += new EventHandler(numAgain_LostFocus);
                numStart.LostFocus += new EventHandler(numStart_LostFocus);
                numEnd.LostFocus += new EventHandler(numEnd_LostFocus);

                numCount.GotFocus += new EventHandler(numCount_GotFocus);
                numCopy.GotFocus += new EventHandler(numCopy_GotFocus);
                numAgain.GotFocus += new EventHandler(numAgain_GotFocus);
                #endregion

                #endregion

                // Runs again after the selection is made so the labels match the selected printer
                // even when the selection did not change.
                getPrinterAttributes();
                ShowIntro();
            }
            catch
            {
                // Any failure during setup shows an error and closes the dialog with Cancel, so
                // the caller does not print.
                MessageBox.Show("操作打印窗体异常！", "错误");
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// 获取打印机属性
        /// </summary>
        private void getPrinterAttributes()
        {
            try
            {
                //获取本地打印机
                GetPrinterInfo.PRINTER_INFO_2[] printerInfo = GetPrinterInfo.EnumPrinters(GetPrinterInfo.PrinterEnumFlags.PRINTER_ENUM_LOCAL);
                if (printerInfo != null)
                {
                    for (int i = 0; i < printerInfo.Length; i++)
                    {
                        string pPrinterName = printerInfo[i].pPrinterName;
                        string pDriverName = printerInfo[i].pDriverName;
                        string pPortName = printerInfo[i].pPortName;
                        if (pPrinterName.Equals(dropName.SelectedItem.ToString()))
                        {
                            //获取打印机连接状态
                            txtStatus.Text = GetPrinterInfo.GetPrinterStatus(pPrinterName);
                            txtType.Text = pDriverName;
                            txtPort.Text = pPortName;

                            // Saving the matched name makes the next dialog open with this printer
                            // selected.
                            Common.defaultPrinter = pPrinterName;
                            break;
                        }
                    }
                }
            }
            catch 
            {
                MessageBox.Show("获取打印机属性异常！", "错误");
            }
        }

        /// <summary>
        /// 设置打印机及份数
        /// </summary>
        private void SetPrintDocument()
        {
            short copies = 0;
            // Quantity times copy count; numCopy is hidden and stays 1, so 5 labels give 5.
            // short.Parse throws on results above 32767.
            decimal totalCopy = numCount.Value * numCopy.Value;
            copies = short.Parse(totalCopy.ToString());
            if (Common.isDDF)
            {
                // When Common.isDDF is set, Common.ddfJX is put in the thousands: ddfJX 2 and 5
                // copies give 2005, which is also kept in Common.ddfCount.
                copies = short.Parse(((Common.ddfJX * 1000) + copies).ToString());
                Common.ddfCount = copies;
            }
            printDoc.PrinterSettings.PrinterName = dropName.SelectedItem.ToString();
            // rdSelect is enabled only when a data source is used. In that case the page total is
            // the range end when a range is chosen, or otherwise the quantity. Without a data
            // source the total is numEnd, which stays at its default of 1.
            if (rdSelect.Enabled)
            {
                if (rdSelect.Checked)
                {
                    Common.totalPages = int.Parse(numEnd.Value.ToString());
                }
                else
                {
                    Common.totalPages = int.Parse(numCount.Value.ToString());
                }
                printDoc.PrinterSettings.Copies = copies;
            }
            else
            {
                Common.totalPages = int.Parse(numEnd.Value.ToString());

                printDoc.PrinterSettings.Copies = copies;

            }
            printDoc.PrinterSettings.PrintRange = rdAll.Checked ? PrintRange.AllPages : PrintRange.SomePages;

            Common.printDocument = printDoc;
            Common.startPage = int.Parse(numStart.Value.ToString());
            // 免驱打印不读 Copies：数量经 againCount（位图文件名）交给打印机
            decimal AgainValue = numAgain.Value * totalCopy;
            Common.againCount = int.Parse(AgainValue.ToString());
            // Printing records 1 to 10 stores 11, so the next dialog starts there if that is still
            // within the record count.
            Common.NumStart = int.Parse(numEnd.Value.ToString()) + 1;
        }

        /// <summary>
        /// 按当前焦点显示简介信息
        /// </summary>
        private void ShowIntro()
        {
            // Each hint depends on which box has focus; with no box focused it shows the quantity
            // hint.
            if (numCount.Focused)
            {
                myLabel1.Text = "对标签进行指定数量打印！";
            } 
            else if (numCopy.Focused)
            {
                myLabel1.Text = "对每张标签均进行指定次数复制打印！";
            }
            else if (numAgain.Focused)
            {
                myLabel1.Text = "对本次打印任务进行指定次数重复打印！";
            }
            else
            {
                myLabel1.Text = "对标签进行指定数量打印！";
            }
        }

        //选择改变
        private void dropName_SelectedIndexChanged(object sender, EventArgs e)
        {
            getPrinterAttributes();
        }

        //打印机设置
        private void btnAttribute_Click(object sender, EventArgs e)
        {
            // The dropdown's printer is copied into the document first, so the settings apply to
            // it; the placeholder entry is no printer name and leaves the document as it is.
            if (!dropName.SelectedItem.ToString().Trim().Equals(noPrinterText))
            {
                printDoc.PrinterSettings.PrinterName = dropName.SelectedItem.ToString();
            }
            // The settings dialog opens only when the document's printer exists; with the
            // placeholder selected, the document's earlier printer is what is checked.
            if (printDoc.PrinterSettings.IsValid)
            {
                GetPrinterInfo.ShowDocumentPropertiesDialog(printDoc);
            }
            else
            {
                MessageBox.Show("获取打印机失败！", "错误");
            }
        }


        /// <summary>
        /// 打印事件处理
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // With the placeholder selected the dialog closes with Cancel and the document and
            // Common are left as they were.
            if (dropName.SelectedItem.ToString().Trim().Equals(noPrinterText))
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                SetPrintDocument();

                DialogResult = DialogResult.OK;
            }
            this.Close();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// 快捷键使用
        /// </summary>
        private void PrintDialogNew_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Alt+letter before the focused control, matching the
            // letters in the control captions; Alt+O and Alt+C call the button handlers directly.
            if (e.Alt && e.KeyCode == Keys.N)
            {
                dropName.Focus();
                // Besides moving focus, Alt+N also turns the printer dropdown blue.
                dropName.BackColor = Color.Blue;
            }
            if (e.Alt && e.KeyCode == Keys.P)
            {
                btnAttribute_Click(sender, e);
            }
            if (e.Alt && e.KeyCode == Keys.O)
            {
                btnOK_Click(sender, e);
            }
            if (e.Alt && e.KeyCode == Keys.C)
            {
                btnCancel_Click(sender, e);
            }

            if (e.Alt && e.KeyCode == Keys.A)
            {
                rdAll.Checked = true;
            }
            if (e.Alt && e.KeyCode == Keys.G)
            {
                rdSelect.Checked = true;
            }
            // Focus is moved only to enabled boxes. The whole number is selected so that typing
            // replaces it.
            if (e.Alt && e.KeyCode == Keys.Q && numCount.Enabled)
            {
                numCount.Focus();
                numCount.Select(0, numCount.Value.ToString().Length);
            }
            if (e.Alt && e.KeyCode == Keys.E && numCopy.Enabled)
            {
                numCopy.Focus();
                numCopy.Select(0, numCopy.Value.ToString().Length);
            }
            if (e.Alt && e.KeyCode == Keys.D && numAgain.Enabled)
            {
                numAgain.Focus();
                numAgain.Select(0, numAgain.Value.ToString().Length);
            }
            if (e.Alt && e.KeyCode == Keys.F && numStart.Enabled)
            {
                numStart.Focus();
                numStart.Select(0, numStart.Value.ToString().Length);
            }
            if (e.Alt && e.KeyCode == Keys.T && numEnd.Enabled)
            {
                numEnd.Focus();
                numEnd.Select(0, numEnd.Value.ToString().Length);
            }
        }

        /// <summary>
        /// Does not read Checked, so it runs both when rdSelect is checked and when it is
        /// unchecked; it also resets the quantity to 1.
        /// </summary>
        private void rdSelect_CheckedChanged(object sender, EventArgs e)
        {
            numStart.Enabled = true;
            numEnd.Enabled = true;
            numCount.Value = 1;
            numCount.Enabled = false;
        }

        /// <summary>
        /// Like the rdSelect handler, it does not read Checked and runs on both check and uncheck.
        /// </summary>
        private void rdAll_CheckedChanged(object sender, EventArgs e)
        {
            numStart.Enabled = false;
            numEnd.Enabled = false;
            numCount.Enabled = true;
        }

        private void numStart_LostFocus(object sender, EventArgs e)
        {
            // Reading Value commits any typed text, clamped to Minimum..Maximum. Setting a
            // different bound and then the saved value makes Value change twice, so the box shows
            // the committed number. For example, typing 80 with a maximum of 50 reads as 50, sets
            // 1, then sets 50 back.
            decimal value = numStart.Value;
            if (value != numStart.Minimum)
            {
                numStart.Value = numStart.Minimum;
            } 
            else 
            {
                numStart.Value = numStart.Maximum;
            }
            numStart.Value = value;

            // Keeps start ≤ end by lowering the start: start 30 with end 20 becomes 20.
            if (numStart.Value > numEnd.Value)
            {
                numStart.Value = numEnd.Value;
            }
        }

        private void numEnd_LostFocus(object sender, EventArgs e)
        {
            decimal value = numEnd.Value;
            if (value != numEnd.Minimum)
            {
                numEnd.Value = numEnd.Minimum;
            }
            else
            {
                numEnd.Value = numEnd.Maximum;
            }
            numEnd.Value = value;

            // When the end is lowered below the start, the start is lowered to match, so the range
            // never runs backwards.
            if (numStart.Value > numEnd.Value)
            {
                numStart.Value = numEnd.Value;
            }
        }

        private void numCount_GotFocus(object sender, EventArgs e)
        {
            ShowIntro();
        }

        private void numCount_LostFocus(object sender, EventArgs e)
        {
            // Same commit-and-reapply as the range boxes; no cross-check is needed because the
            // quantity stands alone.
            decimal value = numCount.Value;
            if (value != numCount.Minimum)
            {
                numCount.Value = numCount.Minimum;
            }
            else
            {
                numCount.Value = numCount.Maximum;
            }
            numCount.Value = value;
        }

        private void numCopy_GotFocus(object sender, EventArgs e)
        {
            ShowIntro();
        }

        private void numCopy_LostFocus(object sender, EventArgs e)
        {
            // Same commit-and-reapply step for the copy count.
            decimal value = numCopy.Value;
            if (value != numCopy.Minimum)
            {
                numCopy.Value = numCopy.Minimum;
            }
            else
            {
                numCopy.Value = numCopy.Maximum;
            }
            numCopy.Value = value;
        }

        private void numAgain_GotFocus(object sender, EventArgs e)
        {
            ShowIntro();
        }

        private void numAgain_LostFocus(object sender, EventArgs e)
        {
            // Same commit-and-reapply step for the repeat count.
            decimal value = numAgain.Value;
            if (value != numAgain.Minimum)
            {
                numAgain.Value = numAgain.Minimum;
            }
            else
            {
                numAgain.Value = numAgain.Maximum;
            }
            numAgain.Value = value;
        }

    }
}
