using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Reflection;
using System.Data;
using excelinput2;

using DrawTools;
using DrawTools.ClassUI;
using DrawTools.WinForms;
using System.Threading;

namespace LannoLia
{
    public partial class MainForm : Form
    {
        PrintDialog PrintDialog1 = new System.Windows.Forms.PrintDialog();
        private PrintDocument docToPrint = new PrintDocument();
        //当前文字大小
        private float currTextSize = 12;
        /// <summary>
        /// Font sizes offered in the size box, loaded in this order by MainForm_Load. They are
        /// strings so entries such as 10.5 show as written; fontfamily_Size parses whatever is in
        /// the box with float.TryParse rather than reading this list.
        /// </summary>
        private List<string> sizes = new List<string> { "4", "5", "6", "7", "8", "9", "10", "10.5", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" };
        /// <summary>
        /// Number of labels a print run covers. 1 stands for a single label with no data, and
        /// isUseDataSource replaces it whenever it is called.
        /// </summary>
        private int printTotalCount = 1; //总打印记录数

        //打印页数
        private int pages;
        //是否为预览
        private bool preview;
        //选择的模板路径
        public string OpenTempletPath = "";

        /// <summary>
        /// Public so other forms can read and set it; its value is only as fresh as the last
        /// isUseDataSource call or outside assignment.
        /// </summary>
        public int PrintTotalCount
        {
            get { return printTotalCount; }
            set { printTotalCount = value; }
        }

        //模板第几页
        private int currentpage = 1;

        /// <summary>
        /// Shows the welcome form for two seconds before the designer controls exist, then builds
        /// them, hooks the side-bar mouse handler and deletes BMPs left in the startup folder.
        /// </summary>
        public MainForm()
        {
            DrawTools.FormWelcome frm = new DrawTools.FormWelcome();
            frm.Show();
            // Sleeps on the constructing thread, so nothing else in the application runs while the
            // welcome form is up; it is closed right after.
            Thread.Sleep(2000);
            frm.Close();
            // Must run before anything touches toolStrip2 or tool_RFID, since it creates them.
            InitializeComponent();
            // Mono tests a split button's arrow in the strip's coordinates, so lower in the side bar the RFID menu never opens by itself.
            toolStrip2.MouseDown += (s, e) => { if (tool_RFID.Bounds.Contains(e.Location) && e.X >= tool_RFID.Bounds.Right - tool_RFID.DropDownButtonWidth - 2) tool_RFID.ShowDropDown(); };
            // NoDriverPrint saves its page images as .bmp files in the startup folder; clearing
            // them here means a session starts without files from an earlier run.
            this.clearTempBitmap();
            
        }

        /// <summary>
        /// base.OnLoad raises Load, so MainForm_Load runs first; if it found a file on the command
        /// line it has already set Common.IsOpenTemplet to 1 and the template picker below is
        /// skipped.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e); 

            if (Common.IsOpenTemplet == 0)
            {
                //选择模板
                TempleteForm form3 = new TempleteForm(this);
                // The picker is given this form, and OpenTempletPath is public; the check below
                // reads that field only after the dialog closes.
                DialogResult dlgresult = form3.ShowDialog();//显示选择模版窗口

                // Both an OK result and a non-empty path are needed; cancelling, or OK with
                // nothing chosen, leaves the editor without a new document.
                if (dlgresult == DialogResult.OK && OpenTempletPath.Length > 0)
                {
                    CommandOpen(OpenTempletPath);
                    // CommandOpen can finish with no child, for example when an open document
                    // refuses to close or loading throws, so Zoomadapt is only called when one
                    // exists.
                    if (ActiveMdiChild == null)
                    {
                        return;
                    }
                    ((DrawTools.Main)ActiveMdiChild).Zoomadapt();
                    // drawArea is the field that CommandOpen, through CommandNewWithReturn,
                    // pointed at the new child's canvas.
                    this.drawArea.Refresh();
                }
            }

            // Common.HaveNewVersion 0 removes the icon from the update menu item; any other value
            // keeps the icon and shows a message once at start-up.
            if (Common.HaveNewVersion == 0)
            {
                this.检查更新ToolStripMenuItem.Image = null;
            }
            else
            {
                MessageBox.Show("发现可用的新版本！", "系统更新提示", MessageBoxButtons.OK);
            }
            
        }

        /// <summary>
        /// Prepares a PrintDocument sized to the label and decides how many pages pd_PrintPage will
        /// emit. It resets currentpage to 1, so a caller that wants another first page must set
        /// currentpage after this call, as the driver print path does for a page range.
        /// </summary>
        private PrintDocument LoadPrintSetting()
        {
            currentpage = 1;
            // With doc_count fixed at 1 the expression below always lands on PrintTotalCount: 51 %
            // 1 is 0, so 51 / 1 gives 51 pages.
            int doc_count = 1;

            
            // preview is set by previewtoolStripButton_Click just before the preview handler
            // builds its document; a preview run is limited to one page.
            if (preview)
            {
                this.pages = 1;//预览
            }
            else
            {
                //总打印页数 = 打印张数/每张标签打印累计=增加偏差X Y后,宽度>200mm，打印份数加1，Y打印增加以上间距
                this.pages = this.PrintTotalCount % doc_count == 0 ? this.PrintTotalCount / doc_count : this.PrintTotalCount / doc_count + 1;
            }
            
            // A new document on each call, so pd_PrintPage is attached exactly once to each
            // document.
            PrintDocument pd = new PrintDocument();
            // PaperSize takes hundredths of an inch (mm / 0.254). pd_PrintPage scales the canvas
            // onto the same units, so paper and drawing keep the label's size.
            PaperSize ps = new PaperSize("MyPage", (int)Math.Round(this.drawArea.W / 0.254), (int)Math.Round(this.drawArea.H / 0.254));
            // For a 50 × 30 mm label: 50 / 0.254 = 196.85 rounds to 197 and 30 / 0.254 = 118.11
            // rounds to 118 hundredths of an inch.
            pd.DefaultPageSettings.PaperSize = ps;
            // Only the left and top margins are zeroed; the right and bottom margins keep the
            // document's defaults.
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.DefaultPageSettings.PaperSize.RawKind = 256;
            pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
            return pd;
        }

        /// <summary>
        /// Called by the print system for each page until HasMorePages is false. It draws every
        /// visible layer of the active child for one data record, then raises currentpage and,
        /// unless the child already shows its last record, moves the on-screen canvas to the record
        /// the next page prints.
        /// </summary>
        void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Returning without setting HasMorePages ends the job, since the event arguments start
            // with it false.
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Display units (1/100 inch) scaled by 100 / screen dpi make the canvas coordinates
            // land at the same physical size as the PaperSize above.
            e.Graphics.PageUnit = GraphicsUnit.Display;
            // At 96 dpi PageScale is 100 / 96 ≈ 1.042, so 96 canvas pixels cover 100 display
            // units, one inch on paper.
            e.Graphics.PageScale = 100f / DrawTools.Dpi.GetDPI_Float()[0];

            //进行打印时候图片方向为水平方向
            float originalRotation = this.drawArea.Rotation;

            // Layers come from the active child's canvas, while rotation and the refresh below go
            // through the drawArea field, which the print and preview handlers point at that same
            // canvas beforehand.
            DrawTools.Layers layers = frm.drawArea.TheLayers;
            if (layers != null)
            {
                // len is read once, before the loop starts.
                for (int i = 0, len = layers.Count; i < len; i++)
                {
                    // Hidden layers are left off the page.
                    if (layers[i].IsVisible)
                    {
                        layers[i].Graphics.UnselectAll();
                        if (layers[i].Graphics != null)
                        {
                            // Printing is set on each drawn layer's list before Draw; nothing in
                            // this method sets it back.
                            layers[i].Graphics.Printing = true;
                            if (!preview)
                            {
                                // Page N prints record N − 1: with currentpage 3 the layer draws
                                // data row index 2.
                                layers[i].Graphics.CurrentRecord = currentpage - 1;
                            }
                            else
                            {
                                // A preview draws whatever record the layer already holds.
                                layers[i].Graphics.CurrentRecord = layers[i].Graphics.CurrentRecord;
                            }
                            layers[i].Graphics.Draw(e.Graphics);
                        }
                    }
                }
            }
            // With pages 3: page 1 raises currentpage to 2, page 2 raises it to 3, and page 3
            // fails this test and ends the job.
            if (currentpage < this.pages)
            {
                currentpage++;
                // When the child already sits at the last index, PrintTotalCount − 1, the next
                // button is disabled and the screen keeps its record; otherwise the child moves to
                // currentpage − 1, the record the coming page prints.
                if (frm.CurrentRecord >= this.PrintTotalCount - 1)
                {
                    next.Enabled = false;
                }
                else
                {
                    frm.CurrentRecord = currentpage - 1;
                    this.drawArea.TheLayers[0].Graphics.UnselectAll();
                    // The on-screen refresh runs with IsPrint.Printing off; it is switched back on
                    // for the pages still to come.
                    IsPrint.Printing = false;
                    this.drawArea.Refresh();
                    IsPrint.Printing = true;
                }
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
            // The rotation read at the start of the page is put back after every page.
            this.drawArea.Rotation = originalRotation; //回转模板
            // preview is cleared after the first page, so any later page of the same run takes the
            // non-preview branch above.
            preview = false;
        }

        /// <summary>
        /// Prints Common.startPage to Common.totalPages without a Windows driver. Each page is
        /// drawn at the printer's resolution into a bitmap, passed through three NODriverPrint
        /// conversions, saved as a BMP in the startup folder, preceded by an RFID write and sent
        /// with brimeraLabePrint. The port is closed before the first page and again after the
        /// loop.
        /// </summary>
        public void NoDriverPrint()
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // The run starts at Common.startPage, not at the currentpage that LoadPrintSetting
            // reset to 1.
            currentpage = Common.startPage;
            DrawTools.ClassUI.NODriverPrint.ClosePort();//免驱端口关闭
            // Connection type stored by 打印ToolStripMenuItem_Click; it selects the cutter settings
            // and is passed to the print call below.
            int conntype = Common.ConnectPrinterType;
            // Number of labels in the run, passed with every page: startPage 3 and totalPages 10
            // give 8.
            int printcount = Common.totalPages - currentpage + 1;
            // Position of the page within the run, starting at 1; it rises after each completed
            // pass and is not raised when a failed page is retried.
            int piecenum = 1;
            while (currentpage <= Common.totalPages)
            {
                //进行打印时候图片方向为宽高方向
                float originalRotation = this.drawArea.Rotation;
                Bitmap bit = null;
                float xdpi;
                float ydpi;
                float initdpi;
                int rotateWidth, rotateHeigh;
                // The dpi type fixes the bitmap's pixel size and the two printer resolutions: the
                // width is converted at xdpi, the height at ydpi, and initdpi is the resolution
                // the bitmap is created with. Any type not listed falls to 203 × 203.
                if (Common.dpiType == DrawTools.Common.DpiType.DPI300_300)
                {
                    rotateWidth = DrawTools.Dpi.MToDX300(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX300(this.drawArea.H);
                    xdpi = 300;
                    ydpi = 300;
                    initdpi = 300;
                }
                else if (Common.dpiType == DrawTools.Common.DpiType.DPI288_300)
                {
                    rotateWidth = DrawTools.Dpi.MToDX288(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX300(this.drawArea.H);
                    xdpi = 288;
                    ydpi = 300;
                    initdpi = 300;
                }
                else if (Common.dpiType == DrawTools.Common.DpiType.DPI203_300)
                {
                    rotateWidth = DrawTools.Dpi.MToDX203(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX300(this.drawArea.H);
                    xdpi = 203;
                    ydpi = 300;
                    initdpi = 300;
                }
                else if (Common.dpiType == DrawTools.Common.DpiType.DPI300_203)
                {
                    rotateWidth = DrawTools.Dpi.MToDX300(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX203(this.drawArea.H);
                    xdpi = 300;
                    ydpi = 203;
                    initdpi = 300;
                }
                else if (Common.dpiType == DrawTools.Common.DpiType.DPI180_300)
                {
                    rotateWidth = DrawTools.Dpi.MToDX180(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX300(this.drawArea.H);
                    xdpi = 180;
                    ydpi = 300;
                    initdpi = 300;
                }
                else
                {
                    rotateWidth = DrawTools.Dpi.MToDX203(this.drawArea.W);
                    rotateHeigh = DrawTools.Dpi.MToDX203(this.drawArea.H);
                    xdpi = 203;
                    ydpi = 203;
                    initdpi = 203;
                }

                //8点宽对齐
                if (rotateWidth % 8 != 0)
                {
                    // 397 px: 397 % 8 is 5, so 3 is added and the bitmap becomes 400 px wide; a
                    // width already divisible by 8 is left alone.
                    rotateWidth = rotateWidth + (8 - rotateWidth % 8);
                }

 
                    // One bitmap per page; each conversion further down replaces it, and the last
                    // one is disposed after saving.
                    bit = new Bitmap(rotateWidth, rotateHeigh);
                    // Both axes start at initdpi; the difference between xdpi and ydpi is applied
                    // by the scale transform, not by the resolution.
                    bit.SetResolution(initdpi, initdpi);
                    Graphics g = Graphics.FromImage(bit);
                    g.PageUnit = GraphicsUnit.Pixel;

                    // Canvas units are screen pixels, so pagescale turns them into bitmap pixels:
                    // initdpi 300 on a 96 dpi screen gives 3.125. The screen's x dpi is used when
                    // xdpi ≥ ydpi, its y dpi otherwise.
                    float pagescale = 1f;
                    //根据DPI调整大小 begin----------
                    if (xdpi >= ydpi)
                    {
                        pagescale = initdpi / DrawTools.Dpi.GetDPI_Float()[0];
                    }
                    else
                    {
                        pagescale = initdpi / DrawTools.Dpi.GetDPI_Float()[1];
                    }

                    // The ScaleTransform that follows multiplies x by xdpi / initdpi and y by ydpi
                    // / initdpi; for DPI203_300 that is 203 / 300 ≈ 0.677 across and 1 down, so
                    // the drawing is squeezed to the narrower horizontal dot pitch.
                    g.PageScale = pagescale;
                    // White background, so the parts of the label with nothing drawn stay white
                    // through the conversions.
                    g.Clear(Color.White);

                    //矢量印刷高质量,根据DPI调整大小
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    // Text is rendered one bit per pixel with grid fitting and no antialiasing, so
                    // glyph edges are hard pixels before the conversions.
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                    //放大某一倍数
                    g.ScaleTransform(xdpi / initdpi, ydpi / initdpi, MatrixOrder.Append);

                //根据DPI调整大小 End----------

                DrawTools.Layers layers = frm.drawArea.TheLayers;
                // Same layer drawing as pd_PrintPage, onto the bitmap instead of the printer.
                if (layers != null)
                {
                    for (int i = 0, len = layers.Count; i < len; i++)
                    {
                        if (layers[i].IsVisible)
                        {
                            layers[i].Graphics.UnselectAll();
                            if (layers[i].Graphics != null)
                            {
                                layers[i].Graphics.Printing = true;
                                if (!preview)
                                {
                                    // Page N draws record N − 1; a run from startPage 1 begins
                                    // with record 0.
                                    layers[i].Graphics.CurrentRecord = currentpage - 1;
                                }
                                else
                                {
                                    layers[i].Graphics.CurrentRecord = layers[i].Graphics.CurrentRecord;
                                }
                                layers[i].Graphics.Draw(g);
                            }
                        }
                    }
                }

                // "1" when Common.isDDF is set, "0" otherwise; it becomes the third part of the
                // file name.
                string isddfString = "0";
                if (Common.isDDF)
                {
                    isddfString = "1";

                }

                // currentpage 2, againCount 0, isDDF false and ddfJX 1 give "2_0_0_3.bmp". Each
                // page of a run has its own name, so the files of earlier pages stay until
                // clearTempBitmap runs.
                String SaveFile = (currentpage) + "_" + Common.againCount + "_" + isddfString + "_" + Common.ddfJX * 3 + ".bmp";
                //正常
                String filename = Path.Combine(System.Windows.Forms.Application.StartupPath, SaveFile);

                // Each conversion's result replaces bit, which is disposed, and the resolution is set
                // to xdpi by ydpi again after every step, so the file saved below carries the
                // printer's two resolutions.
                g.Dispose();
                using (Bitmap drawn = bit) bit = DrawTools.ClassUI.NODriverPrint.ConvertToNoAlpha(drawn);
                bit.SetResolution(xdpi, ydpi);
                using (Bitmap drawn = bit) bit = NODriverPrint.RgbToGrayScale(drawn);
                bit.SetResolution(xdpi, ydpi);
                using (Bitmap drawn = bit) bit = NODriverPrint.GTo2Bit(drawn);
                bit.SetResolution(xdpi, ydpi);
                // Saved into the startup folder, the same folder clearTempBitmap empties.
                bit.Save(filename, ImageFormat.Bmp);
                bit.Dispose();
                // The RFID write and the print happen only when the file exists; if it is missing
                // the loop goes on to the next page.
                if (File.Exists(filename))
                {
                    //通过免驱预热，写入文本成功后才能打印
                    DrawTools.ClassUI.NODriverPrint.WriteToRFID(drawArea.GetRFIDString(currentpage - 1));
                    // Common.Heidu is sent with the first page of the run only; later pages pass
                    // 0.
                    int labelconcentration = Common.Heidu;

                    if (currentpage != Common.startPage)
                    {
                        labelconcentration = 0;
                    }

                    // Common.CutMode is read for every page; the mode-3 rule below depends on
                    // where the page sits in the run.
                    int cutmode = Common.CutMode;
                    if (cutmode == 3 && currentpage != Common.totalPages)
                    {
                        // Mode 3 becomes 1 on every page but the last: with totalPages 5, pages 1
                        // to 4 go out with 1 and page 5 with 3.
                        cutmode = 1;
                    }

                    // The running piece number is handed over before the print call for this page.
                    DrawTools.ClassUI.NODriverPrint.setCurrentInd(piecenum);
                    //切刀偏差与标签检测模式
                    if (conntype == 5 || conntype == 2 || conntype == 6)
                    {
                        // Cutter deviation and gap or black-mark detection are sent only for
                        // connection types 5, 2 and 6.
                        DrawTools.ClassUI.NODriverPrint.setCutterDeviation(Common.CutterDeviation);
                        DrawTools.ClassUI.NODriverPrint.setLableOfGapOrBlack(Common.TestLabelMode);
                    }
                    //标签打印
                    int printlabel = DrawTools.ClassUI.NODriverPrint.brimeraLabePrint(conntype, 1, filename, labelconcentration, printcount, cutmode);

                    // Result 9 is logged and the loop ends at once; the port is still closed after
                    // the loop.
                    if (printlabel == 9) //9写标签成功前面成功出错
                    {
                        DrawTools.ClassUI.NODriverPrint.LogWrite("[9]" + conntype + "|" + filename + "|" + "currentpage=" + currentpage);
                        break;
                    }

                    // Any other non-zero result is logged and the user is asked whether to
                    // continue. "No" leaves the loop at once, after restoring the rotation and the
                    // preview flag, and the port is closed after it.
                    if (printlabel != 0)
                    {
                        // Log line layout: the code in square brackets, then connection type, file
                        // path and "currentpage=N", separated by "|".
                        DrawTools.ClassUI.NODriverPrint.LogWrite("[" + printlabel + "]" + conntype + "|" + filename + "|" + "currentpage=" + currentpage);
                        DialogResult dia = MessageBox.Show("连接异常打印中断，是否继续？[" + printlabel + "]", "消息提示", MessageBoxButtons.YesNo);
                        if (dia.Equals(DialogResult.Yes))
                        {
                            // Yes waits two seconds and continues without raising currentpage or
                            // piecenum, so the same page is drawn, saved and sent again.
                            Thread.Sleep(2000);
                            continue;

                        }
                        else
                        {
                            this.drawArea.Rotation = originalRotation; //回转模板方向
                            preview = false;
                            break;//不打印了
                        }
                    }
                }
                // pages is whatever LoadPrintSetting or the last ranged print left. While the run
                // has not reached it, the screen follows along by showing record currentpage,
                // which is the one the next page prints.
                if (currentpage < pages)
                {
                    // At the last record, PrintTotalCount − 1, only the next button is disabled
                    // and the displayed record stays.
                    if (frm.CurrentRecord >= this.PrintTotalCount - 1)
                    {
                        next.Enabled = false;
                    }
                    else
                    {
                        frm.CurrentRecord = currentpage;
                        this.drawArea.TheLayers[0].Graphics.UnselectAll();
                        // The screen refresh runs with IsPrint.Printing off, as in pd_PrintPage.
                        IsPrint.Printing = false;
                        this.drawArea.Refresh();
                        IsPrint.Printing = true;
                    }
                }

                // Raised at the end of a normal pass; the retry path skips this line.
                currentpage++;
            
                    // Rotation is restored and preview cleared after each page, as pd_PrintPage
                    // does.
                    this.drawArea.Rotation = originalRotation; //回转模板方向
                    preview = false;
                    piecenum++;
              
            }
            
            // Reached on every way out of the loop: finished range, result 9 or a No answer.
            DrawTools.ClassUI.NODriverPrint.ClosePort();//关闭端口
        }

        /// <summary>
        /// Runs from base.OnLoad before the template picker in OnLoad. It appends the assembly
        /// version to the title, fills the font and size boxes, hooks the Idle handler and opens a
        /// file passed on the command line; an exception is logged and start-up goes on.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.Text += "    " + Assembly.GetExecutingAssembly().GetName().Version;
            try
            {
                #region 设置字体编辑控件内容
                // Every installed font family is listed, so the box reflects the machine the
                // editor runs on.
                foreach (System.Drawing.FontFamily ff in System.Drawing.FontFamily.Families)
                {
                    this.fontfamily.Items.Add(ff.Name);
                }
                // 宋体 is preselected only when the list has any entries at all.
                if (this.fontfamily.Items.Count > 0)
                {
                    this.fontfamily.SelectedItem = "宋体";
                }

                foreach (string sz in this.sizes)
                {
                    this.size.Items.Add(sz);
                }
                // Box text and currTextSize start at the same 12, so fontfamily_Size has a
                // matching value to fall back on when bad input is typed.
                this.size.Text = "12";
                this.currTextSize = 12;
                #endregion

                CZoom.frm = this;
                // Runs each time the message queue empties; SetStateOfControls acts only when no
                // child is open, disabling the editing controls.
                Application.Idle += delegate (object t, EventArgs y)
                {
                    SetStateOfControls();
                };

                //初始化打开应用程序时，快捷菜单打开文件中的字符串解析
                string cl = Program.CommandLine;
                // Splitting on double quotes and dropping empty parts: "app.exe" "label.lab" gives
                // app.exe, a single space and label.lab, so para[2] is the file and three or more
                // parts mean a file was passed.
                string[] para = cl.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
                if (para.Length >= 3)
                {
                    // Marks this start-up as opened from a file so OnLoad, which runs next, skips
                    // the template picker.
                    Common.IsOpenTemplet = 1;
                    if (ActiveMdiChild == null)
                    {
                        // A blank child is created first because the document is opened through
                        // the active child's DocManager.
                        CommandNew();
                    }
                    ((DrawTools.Main)ActiveMdiChild).DocManager.OpenDocument(para[2]);
                    ((DrawTools.Main)ActiveMdiChild).Zoomadapt();
                }
            }
            catch (Exception ex)
            {
                // Any exception in start-up setup is logged and swallowed; the form still loads.
                SystemLogs.RecordLogs(ex, "软件启动异常！");
            }
        }     

        #region 系统事件事件
        /// <summary>
        /// Runs on every close, including the one started from the update menu. BMPs are removed
        /// first, then, unless Common.NoClose is set, the process ends from inside this handler.
        /// </summary>
        private void MainForm_Close(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.clearTempBitmap();

            if (!Common.NoClose)
            {
                // Environment.Exit ends the whole process at once unless Common.NoClose is set.
                // Closing is then not left to the message loop. The toolbar combo boxes are disposed
                // first: finalised after the exit has closed the display, they crash Mono.
                fontfamily.Dispose();
                size.Dispose();
                System.Environment.Exit(0);
            }
        }
        #endregion

        #region  文件菜单栏事件
        // 文件》新建
        private void 新建NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandNew();
        }

        // 文件》打开
        private void 打开OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as OnLoad and the open toolbar button: after OK, OpenTempletPath is loaded
            // through CommandOpen, which first closes the open documents.
            TempleteForm form3 = new TempleteForm(this);
            DialogResult dlgresult = form3.ShowDialog();//显示选择模版窗口

            if (dlgresult == DialogResult.OK && OpenTempletPath.Length > 0)
            {
                CommandOpen(OpenTempletPath);
                if (ActiveMdiChild == null)
                {
                    return;
                }
                ((DrawTools.Main)ActiveMdiChild).Zoomadapt();
                this.drawArea.Refresh();
            }
        }

        // // 文件》保存 
        private void 保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandSave();
        }

        //  文件》另存为模板
        private void 另存为模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandSaveAs();
        }

        //  文件》当前打开模板
        private void 打开模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TempleteForm form3 = new TempleteForm(this);
            form3.ShowDialog(); //显示选择模版窗口
        }

        //  文件》当前保存模板
        private void 保存模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the design through mobanManager with every object in layer 0 marked moban = 1
            // and locked. Everything is selected first, and the loops reach objects through
            // GetSelectedObject.
            this.drawArea.TheLayers[0].Graphics.SelectAll();
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                o.moban = 1;
                o.Locked = true;//将文本框设置为不可编辑状态
            }
            CommandMobanSaveAs();
            // The moban mark is set only around the save; afterwards it goes back to 0, while
            // Locked stays true and the objects stay selected.
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                o.moban = 0;
            }
        }

        // 文件》打印
        private void 打印ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints the active child. With Common.IsFree_drive_print() true the driverless dialog
            // and NoDriverPrint are used; otherwise a standard PrintDialog leads to pd.Print().
            // IsPrint.Printing and IsPrint.IsNOdriverPrint are cleared in finally on every path.
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // The field is pointed at the child's canvas before LoadPrintSetting reads its W and
            // H.
            this.drawArea = frm.drawArea;

            IsPrint.Printing = true;//设置打印标示

            //判断是否采用免驱

            IsPrint.IsNOdriverPrint = true;//打印标志免驱进行打印

            try
            {
                // pages comes from PrintTotalCount as the last isUseDataSource call left it; the
                // driver path calls isUseDataSource only after this.
                PrintDocument pd = LoadPrintSetting();
                PrintDialog dlgSettings = new PrintDialog(); 
                dlgSettings.Document = pd;
                // A page range is offered only when there is more than one page.
                if (pages > 1)
                    dlgSettings.AllowSomePages = true;
                else
                    dlgSettings.AllowSomePages = false;
                dlgSettings.PrinterSettings.PrinterName = Common.defaultPrinter;
                // A later run continues where a ranged print stopped: after pages 1 to 10,
                // NumStart is 11 and the dialog opens at page 11, provided a data source exists
                // and 11 does not exceed PrintTotalCount.
                if (Common.DataSource != null && Common.NumStart != 1 && Common.NumStart <= this.PrintTotalCount)
                    dlgSettings.PrinterSettings.FromPage = Common.NumStart;
                else
                    dlgSettings.PrinterSettings.FromPage = 1;
                // ToPage is capped at 9999.
                dlgSettings.PrinterSettings.ToPage = this.pages > 9999 ? 9999 : this.pages;


                if (Common.IsFree_drive_print())
                {
                    int contype = DrawTools.ClassUI.NODriverPrint.getConnectType();
                    // Stored in Common for NoDriverPrint, which picks cutter settings and the
                    // print call from it.
                    Common.ConnectPrinterType = contype;
                    #region 确定DPI

                    // Connection type decides the dot pitch: 6 or 11 give 203 × 300, 8 gives 180 ×
                    // 300, 10 gives 288 × 300, a getDots result of 2 gives 300 × 300 and anything
                    // else 203 × 203. DPI300_203 is not chosen here.
                    if (contype == 6 || contype == 11)
                    {
                        Common.dpiType = DrawTools.Common.DpiType.DPI203_300;

                    }
                    else if (contype == 8)
                    {
                        Common.dpiType = DrawTools.Common.DpiType.DPI180_300;
                    }
                    else if (contype == 10)
                    {
                        Common.dpiType = DrawTools.Common.DpiType.DPI288_300;
                    }
                    else if (DrawTools.ClassUI.NODriverPrint.getDots(contype).Equals(2))
                    {
                        Common.dpiType = DrawTools.Common.DpiType.DPI300_300;
                    }
                    else
                    {
                        Common.dpiType = DrawTools.Common.DpiType.DPI203_203;
                    }

                    #endregion

                    // Types 2, 3, 5, 6 and 11 use FreeDriverPrintDialogP70, the rest
                    // PrintDialogNew; both receive the document and this form, and any result but
                    // OK abandons the print.
                    if (contype == 2 || contype == 3 || contype == 5 || contype == 6 || contype == 11)
                    {
                        FreeDriverPrintDialogP70 frmP70 = new FreeDriverPrintDialogP70(pd, this);
                        if (frmP70.ShowDialog() != DialogResult.OK)
                        {
                            IsPrint.Printing = false;
                            return;
                        }

                    }
                    else
                    {
                        PrintDialogNew frmNODriver = new PrintDialogNew(pd, this);
                        if (frmNODriver.ShowDialog() != DialogResult.OK)
                        {
                            IsPrint.Printing = false;
                            return;
                        }
                    }
                    #region 免驱进行打印

                    // NoDriverPrint takes its page range from Common.startPage and
                    // Common.totalPages, not from pd.
                    NoDriverPrint();

                    #endregion


                }
                else  //打印驱动下打印
                {
                    // Standard print dialog for the driver path; cancelling clears the flag and
                    // returns, and finally runs as well.
                    DialogResult dr = dlgSettings.ShowDialog();//弹出打印对话框
                    dlgSettings.UseEXDialog = true;
                    if (dr != DialogResult.OK)
                    {
                        IsPrint.Printing = false;
                        return;
                    }

                    // The chosen printer goes to the document and is remembered in
                    // Common.defaultPrinter, which the next dialog and the preview start from.
                    pd.PrinterSettings.PrinterName = dlgSettings.PrinterSettings.PrinterName;
                    DrawTools.Common.defaultPrinter = dlgSettings.PrinterSettings.PrinterName;

                    // For DDF layers the copy count is packed with ddfJX in the thousands: ddfJX 2
                    // with 3 copies gives 2003. A result above 32767 makes short.Parse throw, and
                    // the catch below shows the error.
                    short copyCount = dlgSettings.PrinterSettings.Copies;
                    if (drawArea._layers.layer.isDDF)
                    {
                        copyCount = short.Parse((drawArea._layers.layer.ddfJX * 1000 + copyCount).ToString());
                    }

                    // isUseDataSource also refreshes PrintTotalCount. The child is moved to record
                    // 0 when it is at the last index, otherwise to the dialog's ToPage.
                    if (isUseDataSource(frm))
                    {
                        if (frm.CurrentRecord >= this.PrintTotalCount - 1)
                        {
                            frm.CurrentRecord = 0;
                        }
                        else
                        {
                            frm.CurrentRecord = dlgSettings.PrinterSettings.ToPage;
                        }
                        pd.PrinterSettings.PrintRange = PrintRange.SomePages;
                    }


                    pd.PrinterSettings.Copies = copyCount;
                    pd.PrinterSettings.PrintRange = dlgSettings.PrinterSettings.PrintRange;
                    // A range From 5 To 8 sets currentpage 5 and pages 8, so pd_PrintPage prints
                    // records 4 to 7 on four pages and NumStart becomes 9 for the next run.
                    // Printing all pages puts NumStart back to 1.
                    if (pd.PrinterSettings.PrintRange == PrintRange.SomePages)
                    {
                        currentpage = dlgSettings.PrinterSettings.FromPage;
                        this.pages = dlgSettings.PrinterSettings.ToPage;
                        DrawTools.Common.NumStart = this.pages + 1;
                    }
                    else if (pd.PrinterSettings.PrintRange == PrintRange.AllPages)
                        DrawTools.Common.NumStart = 1;


                    // Same paper size as LoadPrintSetting, except that a quotient lying exactly
                    // halfway rounds away from zero instead of to the even number.
                    pd.DefaultPageSettings.PaperSize = new PaperSize("MyPage", (int)Math.Round(this.drawArea.W / 0.254, MidpointRounding.AwayFromZero), (int)Math.Round(this.drawArea.H / 0.254, MidpointRounding.AwayFromZero));
                    // Print raises pd_PrintPage once per page before it returns.
                    pd.Print();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the copy-count parse, is reported in a message box;
                // finally then clears both print flags.
                MessageBox.Show(ex.Message, "打印出错! ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                IsPrint.Printing = false;
                IsPrint.IsNOdriverPrint = false;
            }
        }

        /// <summary>
        /// Opens a preview of the active child's label. The document comes from LoadPrintSetting,
        /// so the flag set by the preview toolbar button limits it to one page; without the flag,
        /// as from the menu item, the preview covers as many pages as a print would.
        /// </summary>
        private void 打印预览ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.drawArea = ((DrawTools.Main)ActiveMdiChild).drawArea;
                IsPrint.Printing = true;
                PrintDocument pd = LoadPrintSetting();
                PrintPreviewDialog dlgPrintPreview = new PrintPreviewDialog();
                // StartPage is zero-based, so record index 2 opens the preview on its third page.
                dlgPrintPreview.PrintPreviewControl.StartPage = ((DrawTools.Main)ActiveMdiChild).CurrentRecord;
                dlgPrintPreview.ShowIcon = false;
                dlgPrintPreview.UseAntiAlias = true;
                // A blank Common.defaultPrinter leaves the document on the system default printer.
                if (ActiveMdiChild != null && !Common.defaultPrinter.Trim().Equals(""))
                {
                    pd.PrinterSettings.PrinterName = Common.defaultPrinter;
                }

                dlgPrintPreview.Document = pd;
                // ShowDialog renders the pages through pd_PrintPage while IsPrint.Printing is on;
                // finally switches it off.
                dlgPrintPreview.ShowDialog();
            }
            catch
            {
                MessageBox.Show("加载打印机失败，将无法预览！", "错误");
            }
            finally
            {
                IsPrint.Printing = false;
            }
        }

        // 文件》退出
        private void 退出XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through MainForm_Close, which ends the process unless Common.NoClose is set.
            this.Close();
        }
        #endregion

        #region 编辑菜单栏事件

        //复制
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy, cut, paste and delete pass straight to the active child and do nothing when no
            // document is open.
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).copycommand();

        }

        //剪贴
        private void 剪贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).cutcommand();
        }

        //粘贴
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).pastecommand();

        }

        //删除
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).delcommand();

        }
        #endregion

        #region  查看菜单栏事件

        //窗口放大
        private void 放大ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu zoom items reuse the toolbar handlers, so both take the same path.
            tool_ZoomIn_Click(sender, e);

        }

        //窗口缩小
        private void 标签放小ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tool_ZoomOut_Click(sender, e);

        }

        ///适应窗口
        private void 适应大小ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes to adaptStripButton_Click, which refits the active child.
            adaptStripButton_Click(sender, e);

        }

        #endregion

        #region  设置菜单栏事件

        // 设置》标签设
        private void 标签设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog gets the active child, null when none is open, and this form.
            DrawTools.Labelset lalset = new DrawTools.Labelset((DrawTools.Main)this.ActiveMdiChild, this);
            /*设置默认宽度和高度*/
            lalset.ShowDialog();
        }

        // 设置》数据源设置
        private void 数据源设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same data source dialog as the toolbar button and Ctrl+D.
            toolStripButton2_Click(sender, e);
        }

        // 设置》保存路径设置
        private void 保存路径设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            DrawTools.SetSavePath dlg = new DrawTools.SetSavePath();
            dlg.ShowDialog();


        }

        // 设置》更新数据库
        private void 更新数据库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reloads the shared table from the active document's ExcelPath, passing 0 and
            // IsCellName. Nothing happens without an existing non-empty table, and an empty reload
            // keeps the old data.
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            if (frm != null)
            {
                if (Common.DataSource == null || Common.DataSource.Rows.Count <= 0)
                {
                    return;
                }
                DataTable table = DataSourceHelper.DataSourceToDataTable(frm.ExcelPath, 0, frm.IsCellName);
                if (table == null || table.Rows.Count == 0)
                {
                    return;
                }
                // The new table replaces Common.DataSource for everything that reads it, then the
                // canvas redraws.
                Common.DataSource = table;
                drawArea.Refresh();
            }
        }


        // 设置》删除数据库
        private void 删除数据库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Detaches the data source from the document: the record label, ExcelPath, IsCellName
            // and TableName are cleared, the shared table is emptied and paging returns to the
            // start.
            lblRow.Text = "";
            this.drawArea.Owner.ExcelPath = string.Empty;
            this.drawArea.Owner.IsCellName = false;
            this.drawArea.Owner.TableName = string.Empty;
            // Clear empties the rows but keeps the table object, so checks on Rows.Count > 0 turn
            // the data menu items off while null checks still pass.
            Common.DataSource.Clear();
            // NumStart 1 and pages 1 make the next print start at the first page with a single
            // label.
            Common.NumStart = 1;
            pages = 1;
            drawArea.Refresh();
        }

        // 设置》查看数据库
        private void 查看数据库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormData data = new FormData();
            data.ShowDialog();
        }
        #endregion

        #region  帮助菜单栏事件

        // 帮助》版本号
        private void 版本号10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The about box is shown modeless.
            AboutBox ab = new AboutBox();
            ab.Show();
        }

        //帮助》在线升级
        private void 在线升级ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Application.StartupPath + @"\Update.exe");
        }

        //客服
        private void 售后客服ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Calls the form's openTencent with a fixed argument; the form itself is not shown
            // here.
            FormCommunicate wfrm = new FormCommunicate();
            wfrm.openTencent("4000000000");
        }

        private void 商务客服ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCommunicate wfrm = new FormCommunicate();
            wfrm.ShowDialog();
        }
        #endregion

        #region 工具按钮
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CommandNew();
        }
        private void opentoolStripButton_Click(object sender, EventArgs e)
        {
            /*获取文件类型即查找打开的编辑的标签模板文件或导出的查看文件*/
            TempleteForm form3 = new TempleteForm(this);
            DialogResult dlgresult = form3.ShowDialog();//显示选择模版窗口

            if (dlgresult == DialogResult.OK && OpenTempletPath.Length > 0)//选择模版中确定按钮生效
            {
                CommandOpen(OpenTempletPath);
                if (ActiveMdiChild == null)
                {
                    return;
                }
                ((DrawTools.Main)ActiveMdiChild).Zoomadapt();
                this.drawArea.Refresh();
            }
        }
        private void savatoolStripButton_Click(object sender, EventArgs e)
        {
            CommandSave();
        }

        //删除 
        private void deltoolStripButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).delcommand();
        }
        //文本格式
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).textformat();
            this.Refresh();
        }

        //放大
        private void tool_ZoomIn_Click(object sender, EventArgs e)
        {
            // The zoom happens in the child; the main form is then invalidated and repainted at
            // once.
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).ZoomIn();
            this.Invalidate();
            this.Refresh();
        }
        private void tool_ZoomOut_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).ZoomOut();
            this.Invalidate();
            this.Refresh();
        }
        //适应窗口
        private void adaptStripButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).Zoomadapt();
            this.Refresh();
        }

        #endregion

        /// <summary>
        /// After the settings dialog closes the child is refitted, so a changed label size shows at
        /// once; without a child nothing happens.
        /// </summary>
        private void pageset_Click(object sender, EventArgs e)
        {
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            if (frm != null)
            {
                DrawTools.Labelset print = new DrawTools.Labelset(frm, this);/*设置默认参数*/
                print.ShowDialog();
                frm.Zoomadapt();
            }
        }
        //快速打印
        private void printtoolStripButton_Click(object sender, EventArgs e)
        {
            // Removes the BMPs of earlier runs before printing, so the startup folder then holds
            // only this run's page files.
            clearTempBitmap();
            打印ToolStripMenuItem_Click(sender, e);
            // Redraws the canvas that the print handler last pointed the field at.
            this.drawArea.Refresh();
        }
        private void previewtoolStripButton_Click(object sender, EventArgs e)
        {
            // Set before the shared handler builds its document, so LoadPrintSetting limits the
            // preview to one page.
            this.preview = true;
            打印预览ToolStripMenuItem_Click(sender, e);
        }

        //数据源设置toolbutton
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // The dialog receives the active child, null when none is open.
            DataSourceSettingDialogNew datasouce = new DataSourceSettingDialogNew((DrawTools.Main)ActiveMdiChild);
            datasouce.ShowDialog();
        }

        //第一条记录
        private void first_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Jumps to record 0, refreshes the RFID text for it, clears the selection and redraws;
            // SetRow then updates the record label.
            frm.CurrentRecord = 0;
            this.drawArea.DoRefreshRFID(frm.CurrentRecord);
            this.drawArea.TheLayers[0].Graphics.UnselectAll();
            this.drawArea.Refresh();
            SetRow();
        }

        //上一条
        private void prev_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            // At record 0 the handler returns without redrawing.
            if (frm.CurrentRecord > 0)
            {
                frm.CurrentRecord--;
            }
            else
            {
                return;
            }
            this.drawArea.DoRefreshRFID(frm.CurrentRecord);
            this.drawArea.TheLayers[0].Graphics.UnselectAll();
            this.drawArea.Refresh();
            SetRow();
        }

        //下一条
        private void next_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Upper bound is PrintTotalCount − 1: with PrintTotalCount 51 the records run from 0
            // to 50.
            if (frm.CurrentRecord < this.PrintTotalCount - 1)
            {
                frm.CurrentRecord++;
            }
            else
            {
                return;
            }
            this.drawArea.DoRefreshRFID(frm.CurrentRecord);
            this.drawArea.TheLayers[0].Graphics.UnselectAll();
            this.drawArea.Refresh();
            SetRow();
        }

        //最后一条记录
        private void last_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Uses PrintTotalCount as last computed; the Ctrl shortcuts call isUseDataSource first
            // to refresh it.
            frm.CurrentRecord = this.PrintTotalCount - 1;
            this.drawArea.DoRefreshRFID(frm.CurrentRecord);
            this.drawArea.TheLayers[0].Graphics.UnselectAll();
            this.drawArea.Refresh();
            SetRow();
        }
        #region 标签排版菜单

        /// <summary>
        /// 置顶
        /// </summary>
        private void toptoolStripButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Snapshot taken before any move; it enters the undo history only if something moved.
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rr = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Moving up by its own Y puts each selected object's top at 0: Y 12.5 gives
                    // Move(0, −12.5).
                    frm.drawArea.TheLayers[j].Graphics[i].Move(0, -rr.Y);
                    isExcted = true;
                }
            }
            // Refresh, edited flag and undo entry happen once for the whole selection, and not at
            // all when nothing was selected.
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }

        }

        /// <summary>
        /// 左对齐
        /// </summary>
        private void lefttoolStripButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rr = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Each selected object's left edge goes to 0: X 8 gives Move(−8, 0).
                    frm.drawArea.TheLayers[j].Graphics[i].Move(-rr.X, 0);
                    isExcted = true;
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }

        }

        /// <summary>
        /// 置底
        /// </summary>
        private void buttomtoolStripButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();

                    //当旋转90度时候规格有可能等宽等高，不好判断
                    float buttomHeight = DrawTools.Dpi.MToDY(this.drawArea.H) - rectF.Y - rectF.Height;
                    // For a label turned 90 or 270 degrees the label's W is used as the canvas
                    // height. Example: the height converting to 113, Y 20 and height 40 move the
                    // object down by 53, so its bottom lands at 113.
                    if (this.drawArea.direct == 90 || this.drawArea.direct == 270)
                    {
                        buttomHeight = DrawTools.Dpi.MToDY(this.drawArea.W) - rectF.Y - rectF.Height;
                    }
                    frm.drawArea.TheLayers[j].Graphics[i].Move(0, buttomHeight);
                    isExcted = true;
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }

        }

        /// <summary>
        /// 靠右
        /// </summary>
        private void righttoolStripButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Right edge goes to the label's right: the width converting to 189, X 30 and
                    // width 50 give a move of 109, ending at 189; W and H swap for 90 and 270
                    // degrees.
                    float rightWidth = DrawTools.Dpi.MToDX(this.drawArea.W) - rectF.X - rectF.Width;
                    if (this.drawArea.direct == 90 || this.drawArea.direct == 270)
                    {
                        rightWidth = DrawTools.Dpi.MToDX(this.drawArea.H) - rectF.X - rectF.Width;
                    }
                    frm.drawArea.TheLayers[j].Graphics[i].Move(rightWidth, 0);

                    isExcted = true;
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 水平居中
        /// </summary>
        private void hmiddletoolStripButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Moves along Y so the object's vertical middle sits at half the label height:
                    // the height converting to 100, Y 10 and height 20 give 50 − 10 − 10 = 30, so
                    // the new Y is 40 and the middle 50.
                    float hmiddle = Dpi.MToDY(this.drawArea.H) / 2 - rectF.Height / 2 - rectF.Y;

                    if (this.drawArea.direct == 90 || this.drawArea.direct == 270)
                    {
                        hmiddle = Dpi.MToDY(this.drawArea.W) / 2 - rectF.Height / 2 - rectF.Y;
                    }
                    frm.drawArea.TheLayers[j].Graphics[i].Move(0, hmiddle);
                    isExcted = true;
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 垂直居中
        /// </summary>
        private void wmiddletoolStripButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Moves along X to centre horizontally: the width converting to 200, X 20 and
                    // width 60 give 100 − 30 − 20 = 50, so the new X is 70 and the middle 100.
                    float wmiddle = Dpi.MToDX(this.drawArea.W) / 2 - rectF.Width / 2 - rectF.X;
                    if (this.drawArea.direct == 90 || this.drawArea.direct == 270)
                    {
                        wmiddle = Dpi.MToDX(this.drawArea.H) / 2 - rectF.Width / 2 - rectF.X;
                    }
                    frm.drawArea.TheLayers[j].Graphics[i].Move(wmiddle, 0);
                    isExcted = true;
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 左对齐
        /// </summary>
        private void leftButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            // −1 marks "no value yet"; the first pass finds the smallest left edge in the
            // selection.
            float minx = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    if (minx == -1 || rectF.X < minx)
                    {
                        minx = rectF.X;
                    }
                }
            }
            for (int k = 0; k < frm.drawArea.TheLayers[j].Graphics.Count; k++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[k].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[k].getPoints();
                    // Objects already at the edge are left out: lefts 10, 25 and 40 give moves of
                    // −15 and −30 for the last two, and nothing is recorded if all edges match.
                    if (minx != rectF.X)
                    {
                        frm.drawArea.TheLayers[j].Graphics[k].Move(minx - rectF.X, 0);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 上对齐
        /// </summary>
        private void topButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            // Same as leftButton_Click on Y: tops 5, 12 and 30 all end at 5.
            float miny = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    if (miny == -1 || rectF.Y < miny)
                    {
                        miny = rectF.Y;
                    }
                }
            }
            for (int k = 0; k < frm.drawArea.TheLayers[j].Graphics.Count; k++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[k].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[k].getPoints();
                    if (miny != rectF.Y)
                    {
                        frm.drawArea.TheLayers[j].Graphics[k].Move(0, miny - rectF.Y);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 靠右对齐
        /// </summary>
        private void rightButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float maxx = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // The reference is the largest right edge, X + Width.
                    if (maxx == -1 || rectF.X + rectF.Width > maxx)
                    {
                        maxx = rectF.X + rectF.Width;
                    }
                }
            }

            for (int k = 0; k < frm.drawArea.TheLayers[j].Graphics.Count; k++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[k].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[k].getPoints();
                    if (maxx != rectF.X + rectF.Width)
                    {
                        // Right edges 50 and 80: the first object moves by 80 − 50 = 30.
                        frm.drawArea.TheLayers[j].Graphics[k].Move(maxx - rectF.Width - rectF.X, 0);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 靠底部对齐
        /// </summary>
        private void buttomButton_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float maxy = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // The reference is the lowest bottom edge, Y + Height; the other objects move
                    // so their bottoms meet it.
                    if (maxy == -1 || rectF.Y + rectF.Height > maxy)
                    {
                        maxy = rectF.Y + rectF.Height;
                    }
                }
            }
            for (int k = 0; k < frm.drawArea.TheLayers[j].Graphics.Count; k++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[k].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[k].getPoints();
                    if (maxy != rectF.Y + rectF.Height)
                    {
                        frm.drawArea.TheLayers[j].Graphics[k].Move(0, maxy - rectF.Height - rectF.Y);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 等高
        /// </summary>
        private void heightbuttom_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float maxy = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // The reference height is that of the first selected object in list order,
                    // even when that object is of a skipped type.
                    if (maxy == -1)
                    {
                        maxy = rectF.Height;
                    }

                    // Lines, Zhixian, PDF417, QR codes, barcodes and text keep their size. If a
                    // text 15 high comes first and two rectangles follow, both rectangles become
                    // 15 high and keep their widths.
                    if (frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawLine ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawZhixian ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawPDF417 ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawQRCode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawBarcode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawText
                        )
                    {
                        continue;
                    }
                    else
                    {
                        frm.drawArea.TheLayers[j].Graphics[i].setRectangle(rectF.Width, maxy);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 等宽
        /// </summary>
        private void widthButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float maxx = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Reference width: the first selected object's, as in heightbuttom_Click.
                    if (maxx == -1)
                    {
                        maxx = rectF.Width;
                    }

                    if (frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawLine ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawZhixian ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawPDF417 ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawQRCode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawBarcode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawText
                        )
                    {
                        continue;
                    }
                    else
                    {
                        // Width only; each object keeps its own height.
                        frm.drawArea.TheLayers[j].Graphics[i].setRectangle(maxx, rectF.Height);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 等宽等高
        /// </summary>
        private void sizeButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isExcted = false;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float maxx = -1;
            float maxy = -1;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                    // Both references come from the first selected object; the listed types are
                    // skipped as in heightbuttom_Click.
                    if (maxx == -1 || maxy == -1)
                    {
                        maxx = rectF.Width;
                        maxy = rectF.Height;
                    }
                    if (frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawLine ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawZhixian ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawPDF417 ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawQRCode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawBarcode ||
                        frm.drawArea.TheLayers[j].Graphics[i] is DrawTools.DrawText
                        )
                    {
                        continue;
                    }
                    else
                    {
                        frm.drawArea.TheLayers[j].Graphics[i].setRectangle(maxx, maxy);
                        isExcted = true;
                    }
                }
            }
            if (isExcted)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        /// <summary>
        /// 移动到顶层
        /// </summary>
        private void firstButton_Click(object sender, EventArgs e)
        {
            //判断正在画的图元不为空
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            CommandOrder changestate = new CommandOrder(drawArea.TheLayers);
            // The command enters the history before the reorder, and NewState later fills its
            // after-order on the same instance, so Redo can use it; an entry is added even with
            // nothing selected.
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            frm.drawArea.TheLayers[j].Graphics.MoveSelectionToFront();
            changestate.NewState(drawArea.TheLayers);
            // Only a repaint is requested; isEdit is not set by the layer-order buttons.
            frm.drawArea.Invalidate();
        }

        /// <summary>
        /// 移动到最后
        /// </summary>
        private void lastButton_Click(object sender, EventArgs e)
        {
            //判断正在画的图元不为空
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            CommandOrder changestate = new CommandOrder(drawArea.TheLayers);
            // Same undo pattern as firstButton_Click, with the selection moved to the back.
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            frm.drawArea.TheLayers[j].Graphics.MoveSelectionToBack();
            changestate.NewState(drawArea.TheLayers);
            frm.drawArea.Invalidate();
        }

        /// <summary>
        /// 前移一层
        /// </summary>
        private void mfbutton_Click(object sender, EventArgs e)
        {
            //判断正在画的图元不为空
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            CommandOrder changestate = new CommandOrder(drawArea.TheLayers);
            // Same undo pattern as firstButton_Click, with the selection moved forward one place.
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            frm.drawArea.TheLayers[j].Graphics.MoveSelectionToFirstOne();
            changestate.NewState(drawArea.TheLayers);
            frm.drawArea.Invalidate();
        }

        /// <summary>
        /// 后移一层
        /// </summary>
        private void mbButton_Click(object sender, EventArgs e)
        {
            //判断正在画的图元不为空
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            CommandOrder changestate = new CommandOrder(drawArea.TheLayers);
            // Same undo pattern as firstButton_Click, with the selection moved back one place.
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            frm.drawArea.TheLayers[j].Graphics.MoveSelectionToBackOne();
            changestate.NewState(drawArea.TheLayers);
            frm.drawArea.Invalidate();
        }

        /// <summary>
        /// 水平等间距
        /// </summary>
        private void wequidistantButton_Click(object sender, EventArgs e)
        {
            //判断正在画的图元不为空
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            // Without NewState the command records the spaced state when it is undone (the objects end up deselected).
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            // −100 marks "no value yet" for the edges and widths below.
            float minx = -100;
            float maxx = -100;
            float xwidth = -100;
            float wwidth = -100;
            int minxIn = 0;
            int maxxIn = 0;
            float totalWidth = 0;
            int count = frm.drawArea.TheLayers[j].Graphics.SelectionCount;
            // Needs three or more selected objects; with fewer nothing moves, though the command
            // has already been added to the history.
            if (count > 2)
            {
                for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
                {
                    if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                    {
                        RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                        totalWidth = totalWidth + rectF.Width;
                        // The first selected object seeds both ends. After it, a smaller X sets
                        // the left end, an equal X keeps the wider object, and only an X past the
                        // current right end, or equal to it with a larger width, sets the right
                        // end.
                        if (minx == -100)
                        {
                            minx = rectF.X;
                            xwidth = rectF.Width;
                            maxx = rectF.X;
                            wwidth = rectF.Width;
                            minxIn = i;
                            maxxIn = i;
                        }
                        else if (rectF.X < minx)
                        {
                            minx = rectF.X;
                            xwidth = rectF.Width;
                            minxIn = i;
                        }
                        else if (rectF.X == minx)
                        {
                            if (xwidth < rectF.Width)
                            {
                                xwidth = rectF.Width;
                                minxIn = i;
                            }

                        }
                        else if (rectF.X > maxx)
                        {
                            maxx = rectF.X;
                            maxxIn = i;

                        }
                        else if (rectF.X == maxx)
                        {
                            if (wwidth < rectF.Width)
                            {
                                wwidth = rectF.Width;
                                maxxIn = i;
                            }
                        }

                    }
                }
                // Leaves the summed widths of the objects between the two ends.
                totalWidth = totalWidth - frm.drawArea.TheLayers[j].Graphics[minxIn].getPoints().Width - frm.drawArea.TheLayers[j].Graphics[maxxIn].getPoints().Width;
                // Gap = free space between the left object's right edge and the right object's
                // left edge, divided by count − 1. Example: X 0 width 10, X 30 width 10 and X 100
                // width 20 give an inner width of 10 and a gap of (100 − 0 − 10 − 10) / 2 = 40.
                float wequidistan = (maxx - minx - xwidth - totalWidth) / (count - 1);
                // The two end objects stay put; deselecting them leaves only the inner ones to
                // place.
                frm.drawArea.TheLayers[j].Graphics[minxIn].Selected = false;
                frm.drawArea.TheLayers[j].Graphics[maxxIn].Selected = false;

                RectangleF rectF1 = frm.drawArea.TheLayers[j].Graphics[minxIn].getPoints();
                float xright = rectF1.Right;

                minx = -100;
                xwidth = -100;
                // Each pass places the leftmost remaining object at the previous right edge plus
                // the gap and deselects it. In the example the middle object moves by 10 + 40 − 30
                // = 20 to X 50, leaving 40 up to X 100.
                while (frm.drawArea.TheLayers[j].Graphics.SelectionCount > 0)
                {
                    for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
                    {
                        if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                        {
                            RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                            if (minx == -100)
                            {
                                minx = rectF.X;
                                xwidth = rectF.Width;
                                minxIn = i;
                            }
                            else if (rectF.X < minx)
                            {
                                minx = rectF.X;
                                xwidth = rectF.Width;
                                minxIn = i;
                            }
                            else if (rectF.X == minx)
                            {
                                if (xwidth < rectF.Width)
                                {
                                    xwidth = rectF.Width;
                                    minxIn = i;
                                }
                            }
                        }
                    }

                    frm.drawArea.TheLayers[j].Graphics[minxIn].Move(xright + wequidistan - minx, 0);
                    frm.drawArea.TheLayers[j].Graphics[minxIn].Selected = false;
                    // The next object is placed after this one's new right edge.
                    xright = frm.drawArea.TheLayers[j].Graphics[minxIn].getPoints().Right;
                    minx = -100;
                }
                frm.drawArea.Invalidate();
            }
        }

        /// <summary>
        /// 垂直等间距
        /// </summary>
        private void hequidistantButton_Click(object sender, EventArgs e)
        {

            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;

            //添加命令项到撤销记录中
            // Without NewState the command records the spaced state when it is undone (the objects end up deselected).
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);
            drawArea.AddCommandToHistory(changestate);


            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            float miny = -100;
            float maxy = -100;
            float ywidth = -100;
            float wheight = -100;
            int minyIn = 0;
            int maxyIn = 0;
            float totalHeight = 0;
            int count = frm.drawArea.TheLayers[j].Graphics.SelectionCount;
            // Same procedure as wequidistantButton_Click on Y: tops 0, 30 and 100 with heights 10,
            // 10 and 20 give a gap of 40 and move the middle object to Y 50.
            if (count > 2)
            {
                for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
                {
                    if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                    {
                        RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                        totalHeight = totalHeight + rectF.Height;
                        if (miny == -100)
                        {
                            miny = rectF.Y;
                            ywidth = rectF.Height;
                            maxy = rectF.Y;
                            wheight = rectF.Height;
                            minyIn = i;
                            maxyIn = i;
                        }
                        else if (rectF.Y < miny)
                        {
                            miny = rectF.Y;
                            ywidth = rectF.Height;
                            minyIn = i;
                        }
                        else if (rectF.Y == miny)
                        {
                            if (ywidth < rectF.Height)
                            {
                                ywidth = rectF.Height;
                                minyIn = i;
                            }

                        }
                        else if (rectF.Y > maxy)
                        {
                            maxy = rectF.Y;
                            maxyIn = i;

                        }
                        else if (rectF.Y == maxy)
                        {
                            if (wheight < rectF.Height)
                            {
                                wheight = rectF.Height;
                                maxyIn = i;
                            }
                        }

                    }
                }
                // Leaves the summed heights of the objects between the top and bottom ones.
                totalHeight = totalHeight - frm.drawArea.TheLayers[j].Graphics[minyIn].getPoints().Height - frm.drawArea.TheLayers[j].Graphics[maxyIn].getPoints().Height;
                // Free space between the top object's bottom and the bottom object's top, shared
                // out over count − 1 gaps.
                float hequidistan = (maxy - miny - ywidth - totalHeight) / (count - 1);
                frm.drawArea.TheLayers[j].Graphics[minyIn].Selected = false;
                frm.drawArea.TheLayers[j].Graphics[maxyIn].Selected = false;

                RectangleF rectF1 = frm.drawArea.TheLayers[j].Graphics[minyIn].getPoints();
                float yBottom = rectF1.Bottom;

                miny = -100;
                ywidth = -100;
                while (frm.drawArea.TheLayers[j].Graphics.SelectionCount > 0)
                {
                    for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
                    {
                        if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                        {
                            RectangleF rectF = frm.drawArea.TheLayers[j].Graphics[i].getPoints();
                            if (miny == -100)
                            {
                                miny = rectF.Y;
                                ywidth = rectF.Height;
                                minyIn = i;
                            }
                            else if (rectF.Y < miny)
                            {
                                miny = rectF.Y;
                                ywidth = rectF.Height;
                                minyIn = i;
                            }
                            else if (rectF.Y == miny)
                            {
                                if (ywidth < rectF.Height)
                                {
                                    ywidth = rectF.Height;
                                    minyIn = i;
                                }
                            }
                        }
                    }

                    // The topmost remaining object is placed the gap below the previous bottom
                    // edge, then deselected.
                    frm.drawArea.TheLayers[j].Graphics[minyIn].Move(0, yBottom + hequidistan - miny);
                    frm.drawArea.TheLayers[j].Graphics[minyIn].Selected = false;
                    yBottom = frm.drawArea.TheLayers[j].Graphics[minyIn].getPoints().Bottom;
                    miny = -100;
                }
                frm.drawArea.Invalidate();
            }
        }
        #endregion

        #region newToolBar
        private void tool_Pointer_Click(object sender, EventArgs e)
        {
            CommandPointer();

        }
        private void CommandPointer()
        {
            //触发命令移动指针模式
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // Layer 0's selection is cleared before the tool changes.
            frm.drawArea.TheLayers[0].Graphics.UnselectAll();
            frm.drawArea.ActiveTool = DrawArea.DrawToolType.Pointer;
        }

        private void tool_Line_Click(object sender, EventArgs e)
        {
            CommandLine();
        }
        private void CommandLine()
        {
            //触发画线命令
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            frm.drawArea.TheLayers[0].Graphics.UnselectAll();
            frm.drawArea.ActiveTool = DrawArea.DrawToolType.Line;
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            CommandZhixian();
        }
        private void CommandZhixian()
        {
            //触发画直线命令
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            frm.drawArea.TheLayers[0].Graphics.UnselectAll();
            frm.drawArea.ActiveTool = DrawArea.DrawToolType.Zhixian;
        }

        private void tool_Rectangle_Click(object sender, EventArgs e)
        {
            CommandRectangle();
        }
        private void CommandRectangle()
        {
            //触发画矩形或椭圆命令
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            frm.drawArea.TheLayers[0].Graphics.UnselectAll();
            frm.drawArea.ActiveTool = DrawArea.DrawToolType.Rectangle;
            // The rectangle tool starts unfilled.
            frm.drawArea.DrawFilled = false;
        }

        /// <summary>
        /// The image, text, barcode, QR code, PDF417 and RFID-text tools switch without clearing
        /// the selection.
        /// </summary>
        private void tool_Image_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.Image;
        }

        private void tool_Text_Click(object sender, EventArgs e)
        {
            //触发命令添加文本对象
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.Text;
        }
        /// <summary>
        /// Public so the canvas side can mirror a text's font in the toolbar. Setting
        /// fontfamily.SelectedItem applies nothing, because fontfamily_Text runs on DropDownClosed;
        /// setting size.Text to a listed size can raise SelectedIndexChanged and run
        /// fontfamily_Size.
        /// </summary>
        public void setTextFont(DrawText o)
        {
            if (o != null)
            {
                fontfamily.SelectedItem = o.TheFont.FontFamily.Name;
                size.Text = "" + o.TheFont.Size;
            }
        }
        /// <summary>
        /// A barcode with no font shows Microsoft Sans Serif at 10 in the boxes.
        /// </summary>
        public void setBarCodeFont(DrawBarcode o)
        {
            if (o != null)
            {
                string font = "Microsoft Sans Serif";
                float fontsize = 10f;
                if (o.TheFont != null)
                {
                    font = o.TheFont.FontFamily.Name;
                    fontsize = o.TheFont.Size;
                }
                fontfamily.SelectedItem = font;
                size.Text = "" + fontsize;
            }
        }
        private void barcodetoolStripButton_Click(object sender, EventArgs e)
        {
            //触发命令添加一维码对象
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.BarCode;
        }
        private void QRCodetoolStripButton_Click(object sender, EventArgs e)
        {
            //触发命令添加二维码对象
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.QRCode;
        }
        private void pdf417_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.PDF417;
        }

        /// <summary>
        /// One FormRFID per canvas, kept in drawArea.RfidForm and reused; SetRow runs afterwards
        /// because RFID rows count towards the record total.
        /// </summary>
        private void tool_RFID_Click(object sender, EventArgs e)
        {
            DrawTools.FormRFID form = this.drawArea.RfidForm;
            if (form == null)
            {
                form = new DrawTools.FormRFID(this.drawArea);
                this.drawArea.RfidForm = form;
            }
            form.ShowDialog();
            SetRow();
        }
        private void tool_RFID_NewText_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).drawArea.ActiveTool = DrawArea.DrawToolType.RFID;
        }

        /// <summary>
        /// Clears the RFID data and string, drops the number list and marks the label as not RFID,
        /// so getDataTotalCount stops counting RFID rows.
        /// </summary>
        private void tool_RFID_Delete_Click(object sender, EventArgs e)
        {
            this.drawArea.RfidDataList.Clear();
            if (this.drawArea.RfidNumberList != null)
            {
                this.drawArea.RfidNumberList.Clear();
                this.drawArea.RfidNumberList = null;
            }
            this.drawArea.RfidString = string.Empty;
            this.drawArea.isEdit = true;
            this.drawArea.isRFIDLabel = false;
            this.drawArea.Refresh();
        }

        #endregion
        #region newtoolbarevnt
        /// <summary>
        /// Runs when the font list closes. The chosen family goes to each selected text, keeping
        /// size and style, with its rectangle refitted; barcodes get it too, at 10 pt regular when
        /// they had no font.
        /// </summary>
        private void fontfamily_Text(object sender, EventArgs e)
        {
            if (this.drawArea == null || this.fontfamily.SelectedItem == null)
            {
                return;

            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                // GetSelectedObject is asked for every index up to the object count and null
                // results are skipped.
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (o != null)
                {
                    if (o is DrawTools.DrawText)
                    {
                        DrawTools.DrawText onew = (DrawTools.DrawText)o;


                        Font newFont = new Font(this.fontfamily.SelectedItem.ToString(), onew.TheFont.Size, onew.TheFont.Style);
                        onew.TheFont = newFont;
                        onew.SetRectangle(newFont);
                        isok = true;

                    }

                    if (o is DrawTools.DrawBarcode)
                    {
                        DrawTools.DrawBarcode onew = (DrawTools.DrawBarcode)o;

                        string font = this.fontfamily.SelectedItem.ToString();
                        float fontsize = 10;
                        FontStyle fs = FontStyle.Regular;

                        if (onew.TheFont != null)
                        {
                            fontsize = onew.TheFont.Size;
                            fs = onew.TheFont.Style;
                        }
                        Font newFont = new Font(font, fontsize, fs);
                        onew.TheFont = newFont;
                        isok = true;
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }
        //文字重新设置字号
        private void fontfamily_Size(object sender, EventArgs e)
        {
            // Runs on list selection and on typing. A valid size is applied to the selected texts
            // and barcodes and becomes currTextSize; anything else puts the last accepted size
            // back in the box.
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            float fontSize = this.currTextSize;
            // Sizes above 400, and 0 or less, are rejected and the box goes back to the last accepted size.
            if (float.TryParse(this.size.Text, out fontSize))
            {
                if (fontSize > 400 || fontSize <= 0)
                {
                    size.Text = currTextSize.ToString();
                    return;
                }
            }
            // "10.5" is applied; "abc" fails both parses and the box reverts to currTextSize;
            // "450" has already returned above.
            if (float.TryParse(this.size.Text, out fontSize))
            {
                this.currTextSize = fontSize;
                for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (o != null)
                    {
                        if (o is DrawTools.DrawText)
                        {
                            DrawTools.DrawText onew = (DrawTools.DrawText)o;

                            string font = onew.TheFont.FontFamily.Name;
                            Font newFont = new Font(font, fontSize, onew.TheFont.Style);
                            onew.TheFont = newFont;
                            onew.SetRectangle(newFont);
                            isok = true;
                        }

                        if (o is DrawTools.DrawBarcode)
                        {
                            DrawTools.DrawBarcode onew = (DrawTools.DrawBarcode)o;

                            // A barcode without a font gets Microsoft Sans Serif regular at the
                            // new size.
                            string font = "Microsoft Sans Serif";
                            FontStyle fs = FontStyle.Regular;

                            if (onew.TheFont != null)
                            {
                                font = onew.TheFont.FontFamily.Name;
                                fs = onew.TheFont.Style;
                            }
                            Font newFont = new Font(font, fontSize, fs);
                            onew.TheFont = newFont;
                            isok = true;
                        }
                    }
                }
            }
            else
            {
                this.size.Text = this.currTextSize.ToString();
            }
            if (isok)
            {
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
                // Here the undo entry is recorded before the redraw; the other font handlers
                // redraw first.
                this.drawArea.Refresh();
            }

        }
        //加粗
        private void bold_Click(object sender, EventArgs e)
        {
            // Flips bold on each selected text and barcode separately: with one bold and one
            // regular text selected, the two are swapped rather than made the same.
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (o != null)
                {
                    if (o is DrawTools.DrawText)
                    {
                        DrawTools.DrawText onew = (DrawTools.DrawText)o;
                        Font newFont;
                        if (onew.TheFont.Bold)
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style & ~FontStyle.Bold);
                        }
                        else
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style | FontStyle.Bold);
                        }
                        onew.TheFont = newFont;
                        onew.SetRectangle(newFont);
                        isok = true;
                    }

                    if (o is DrawTools.DrawBarcode)
                    {
                        DrawTools.DrawBarcode onew = (DrawTools.DrawBarcode)o;

                        string font = "Microsoft Sans Serif";
                        float fontsize = 10;
                        FontStyle fs = FontStyle.Regular;

                        if (onew.TheFont != null)
                        {
                            font = onew.TheFont.FontFamily.Name;
                            fontsize = onew.TheFont.Size;
                            fs = onew.TheFont.Style;
                        }

                        // A barcode without a font is rebuilt from Microsoft Sans Serif 10 regular
                        // and so ends up bold.
                        Font newFont = new Font(font, fontsize, fs);
                        if (newFont.Bold)
                        {
                            newFont = new Font(newFont, newFont.Style & ~FontStyle.Bold);
                        }
                        else
                        {
                            newFont = new Font(newFont, newFont.Style | FontStyle.Bold);
                        }
                        onew.TheFont = newFont;
                        isok = true;
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        //倾斜
        private void I_Click(object sender, EventArgs e)
        {
            // Italic toggle, applied per object, with the same barcode default as bold_Click.
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (o != null)
                {
                    if (o is DrawTools.DrawText)
                    {
                        DrawTools.DrawText onew = (DrawTools.DrawText)o;
                        Font newFont;
                        if (onew.TheFont.Italic)
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style & ~FontStyle.Italic);
                        }
                        else
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style | FontStyle.Italic);
                        }
                        onew.TheFont = newFont;
                        onew.SetRectangle(newFont);
                        isok = true;
                    }

                    if (o is DrawTools.DrawBarcode)
                    {
                        DrawTools.DrawBarcode onew = (DrawTools.DrawBarcode)o;

                        string font = "Microsoft Sans Serif";
                        float fontsize = 10;
                        FontStyle fs = FontStyle.Regular;

                        if (onew.TheFont != null)
                        {
                            font = onew.TheFont.FontFamily.Name;
                            fontsize = onew.TheFont.Size;
                            fs = onew.TheFont.Style;
                        }

                        Font newFont = new Font(font, fontsize, fs);
                        if (newFont.Italic)
                        {
                            newFont = new Font(newFont, newFont.Style & ~FontStyle.Italic);
                        }
                        else
                        {
                            newFont = new Font(newFont, newFont.Style | FontStyle.Italic);
                        }
                        onew.TheFont = newFont;
                        isok = true;
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }
        //下划线
        private void U_Click(object sender, EventArgs e)
        {
            // Underline toggle, applied per object, as in bold_Click.
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (o != null)
                {
                    if (o is DrawTools.DrawText)
                    {
                        DrawTools.DrawText onew = (DrawTools.DrawText)o;
                        Font newFont;
                        if (onew.TheFont.Underline)
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style & ~FontStyle.Underline);
                        }
                        else
                        {
                            newFont = new Font(onew.TheFont, onew.TheFont.Style | FontStyle.Underline);
                        }

                        onew.TheFont = newFont;
                        onew.SetRectangle(newFont);
                        isok = true;
                    }

                    if (o is DrawTools.DrawBarcode)
                    {
                        DrawTools.DrawBarcode onew = (DrawTools.DrawBarcode)o;

                        string font = "Microsoft Sans Serif";
                        float fontsize = 10;
                        FontStyle fs = FontStyle.Regular;

                        if (onew.TheFont != null)
                        {
                            font = onew.TheFont.FontFamily.Name;
                            fontsize = onew.TheFont.Size;
                            fs = onew.TheFont.Style;
                        }

                        Font newFont = new Font(font, fontsize, fs);
                        if (newFont.Underline)
                        {
                            newFont = new Font(newFont, newFont.Style & ~FontStyle.Underline);
                        }
                        else
                        {
                            newFont = new Font(newFont, newFont.Style | FontStyle.Underline);
                        }
                        onew.TheFont = newFont;
                        isok = true;
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        //黑底白子
        private void A_Click(object sender, EventArgs e)
        {
            // Flips fb on each selected DrawText; barcodes and other objects are skipped.
            if (this.drawArea == null)
            {
                return;
            }
            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
            {
                DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                if (o != null)
                {
                    if (o is DrawTools.DrawText)
                    {
                        DrawTools.DrawText onew = (DrawTools.DrawText)o;
                        onew.fb = !onew.fb;
                        isok = true;
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        //颜色转换
        private void color_Click(object sender, EventArgs e)
        {
            // The chosen colour goes to every selected object whatever its type; cancelling the
            // dialog changes nothing and records no undo entry.
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Color TheColor = colorDialog.Color;
                for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (o != null)
                    {
                        o.Color = TheColor;
                        isok = true;
                    }
                }

            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        //左对齐
        private void leftalgin_Click(object sender, EventArgs e)
        {
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            // Works only with exactly one object selected. A text with dtype 1 gets align 0; any
            // other text gets mdq 0, and only when its align is 3. The three alignment handlers
            // use 0, 2 and 1 for left, centre and right.
            if (this.drawArea.TheLayers[0].Graphics.SelectionCount == 1)
            {
                for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (o != null)
                    {
                        if (o is DrawTools.DrawText)
                        {
                            DrawTools.DrawText onew = (DrawTools.DrawText)o;
                            if (onew.dtype == 1)
                            {
                                onew.align = 0;
                            }
                            else
                            {
                                if (onew.align == 3)
                                {
                                    onew.mdq = 0;
                                }
                            }
                            // isok is set for any selected text, so an undo entry is added even
                            // when no value changed.
                            isok = true;
                        }
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }


        //居中
        private void centeraglin_Click(object sender, EventArgs e)
        {
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            // As leftalgin_Click, with 2 as the value.
            if (this.drawArea.TheLayers[0].Graphics.SelectionCount == 1)
            {
                for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (o != null)
                    {
                        if (o is DrawTools.DrawText)
                        {
                            DrawTools.DrawText onew = (DrawTools.DrawText)o;
                            if (onew.dtype == 1)
                            {
                                onew.align = 2;
                            }
                            else
                            {
                                if (onew.align == 3)
                                {
                                    onew.mdq = 2;
                                }
                            }
                            isok = true;
                        }
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }

        //右对齐
        private void rightaglin_Click(object sender, EventArgs e)
        {
            if (this.drawArea == null)
            {
                return;
            }

            CommandChangeState changestate = new CommandChangeState(drawArea.TheLayers);//改变前的状态，供撤销
            bool isok = false;
            // As leftalgin_Click, with 1 as the value.
            if (this.drawArea.TheLayers[0].Graphics.SelectionCount == 1)
            {
                for (int i = 0; i < this.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = this.drawArea.TheLayers[0].Graphics.GetSelectedObject(i);
                    if (o != null)
                    {
                        if (o is DrawTools.DrawText)
                        {
                            DrawTools.DrawText onew = (DrawTools.DrawText)o;
                            if (onew.dtype == 1)
                            {
                                onew.align = 1;
                            }
                            else
                            {
                                if (onew.align == 3)
                                {
                                    onew.mdq = 1;
                                }
                            }
                            isok = true;
                        }
                    }
                }
            }
            if (isok)
            {
                this.drawArea.Refresh();
                drawArea.isEdit = true;
                //添加命令项到撤销记录中
                changestate.NewState(drawArea.TheLayers);
                drawArea.AddCommandToHistory(changestate);
            }
        }
        #endregion
        #region 旋转方法
        /// <summary>
        /// Public entry for rotating the selection by the given degrees; the toolbar passes −90 or
        /// 90.
        /// </summary>
        public void commandrotate(int rotate)
        {
            RotateObject(rotate);
        }

        /// <summary>
        /// 旋转
        /// </summary>
        private void RotateObject(int p)
        {

            // Rotates each selected object of the active layer. Lines and Zhixian turn through
            // setLineRotate, a QR code gets its Rotation changed and setQRCodeRotate called, and
            // any other object has its Rotation changed and its rectangle swapped around the same
            // centre. No undo entry is recorded and isEdit is not set.
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            int j = frm.drawArea.TheLayers.ActiveLayerIndex;
            for (int i = 0; i < frm.drawArea.TheLayers[j].Graphics.Count; i++)
            {
                if (frm.drawArea.TheLayers[j].Graphics[i].Selected)
                {
                    DrawTools.DrawObject o = frm.drawArea.TheLayers[j].Graphics[i];
                    //直线
                    if (o is DrawTools.DrawLine)
                    {
                        ((DrawTools.DrawLine)o).setLineRotate(p);
                        continue;
                    }
                    else if (o is DrawTools.DrawZhixian)
                    {
                        ((DrawTools.DrawZhixian)o).setLineRotate(p);
                        continue;
                    }
                    else if (o is DrawTools.DrawQRCode)
                    {
                        o.Rotation += p;
                        ((DrawTools.DrawQRCode)o).setQRCodeRotate();
                        continue;
                    }

                    RectangleF rect = o.Rectangle;
                    RectangleF newRect = new RectangleF();
                    float x = 0;
                    float y = 0;

                    float oldx = rect.Left;
                    float oldy = rect.Top;
                    float oldw = rect.Width;
                    float oldh = rect.Height;
                    float tmpwidth = oldh;
                    float tmpheight = oldw;

                    // Rotation is not wrapped: four 90° turns leave 360, which falls to the
                    // default case.
                    o.Rotation += p;

                    switch (o.Rotation)
                    {
                        case -270:
                        case -90:
                        case 90:
                        case 270:
                            {
                                // Both branches come to the same position, x = oldx + (oldw −
                                // oldh) / 2 and y = oldy − (oldw − oldh) / 2. A 40 × 10 rectangle
                                // at (10, 20) becomes 10 × 40 at (25, 5), its centre still at (30,
                                // 25).
                                x = oldx + (oldw - oldh) / 2;
                                y = oldy - (oldw - oldh) / 2;
                                break;
                            }
                        default:
                            {
                                x = oldx - (oldh - oldw) / 2;
                                y = oldy + (oldh - oldw) / 2;
                                break;
                            }
                    }

                    // tmpwidth and tmpheight hold the old height and width, so the sizes swap.
                    newRect = new RectangleF(x, y, tmpwidth, tmpheight);
                    o.Rectangle = newRect;
                }
            }
            frm.drawArea.Invalidate();
        }

        #endregion

        /// <summary>
        /// 层次移动的撤销命令：CommandChangeState 只记对象的状态，不记它们在图层中的次序，这里记下移动前后的次序
        /// </summary>
        private class CommandOrder : Command
        {
            /// <summary>
            /// Object order of the active layer, captured by the constructor before the change.
            /// </summary>
            private readonly List<DrawObject> before;
            /// <summary>
            /// Order after the change, filled by NewState; it is null until then.
            /// </summary>
            private List<DrawObject> after;

            public CommandOrder(Layers layers)
            {
                before = Order(layers);
            }

            public void NewState(Layers layers)
            {
                after = Order(layers);
            }

            public override void Undo(Layers layers)
            {
                Restore(layers, before);
            }

            public override void Redo(Layers layers)
            {
                Restore(layers, after);
            }

            /// <summary>
            /// Copies references in list order; the objects themselves stay shared with the layer.
            /// </summary>
            private static List<DrawObject> Order(Layers layers)
            {
                GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
                List<DrawObject> order = new List<DrawObject>();
                for (int i = 0; i < list.Count; i++)
                {
                    order.Add(list[i]);
                }
                return order;
            }

            /// <summary>
            /// Puts each object back at its index in turn. With the saved order [A, B, C] and the
            /// list at [C, A, B]: A goes to 0 giving [A, C, B], B to 1 giving [A, B, C], and C
            /// stays at 2.
            /// </summary>
            private static void Restore(Layers layers, List<DrawObject> order)
            {
                GraphicsList list = layers[layers.ActiveLayerIndex].Graphics;
                for (int i = 0; i < order.Count; i++)
                {
                    list.Remove(order[i]);
                    list.Insert(i, order[i]);
                }
            }
        }

        private void CommandSave()
        {
            if (ActiveMdiChild == null)
            {
                return;
            }

            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // A document still marked as new is saved through Save As. It loses that mark, and the
            // document its edited flag, only after a successful save.
            if (Common.TempletType == 1)
            {
                //如果是新模版退出，则要先进行另存为不是直接进行保存
                bool issave = frm.DocManager.SaveDocument(DocToolkit.DocManager.SaveType.SaveAs);
                if (issave)
                {
                    Common.TempletType = 0;
                    drawArea.isEdit = false;
                }
            }
            else if (frm.DocManager.SaveDocument(DocToolkit.DocManager.SaveType.Save))
            {
                drawArea.isEdit = false;
            }
        }

        private void CommandSaveAs()
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            if (((DrawTools.Main)ActiveMdiChild).DocManager.SaveDocument(DocToolkit.DocManager.SaveType.SaveAs))
            {
                drawArea.isEdit = false;
            }
        }

        /// <summary>
        /// Uses the child's mobanManager; the save result is not read.
        /// </summary>
        private void CommandMobanSaveAs()
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).mobanManager.SaveDocument(DocToolkit.DocManager.SaveType.SaveAs);
        }

        private void CommandOpen()
        {
            DrawTools.Main doc = null;
            if (ActiveMdiChild == null)
            {
                doc = CommandNewWithReturn();
            }
            Common.NumStart = 1;
            bool isok = doc.DocManager.OpenDocument("");
            if (!isok)
            {
                if (doc == null)
                {
                    return;
                }

                doc.Close();
            }
        }

        private void CommandOpen(string file)
        {
            DrawTools.Main doc = null;
            // The open documents are closed one after another, each asking to save its changes; if one stays open, nothing is opened.
            while (ActiveMdiChild != null)
            {
                Form child = ActiveMdiChild;
                child.Close();
                if (ActiveMdiChild == child)
                {
                    return;
                }
            }
            doc = CommandNewWithReturn();
            // Paging starts again from the first record for the newly opened file.
            Common.NumStart = 1;
            bool isok = false;
            try
            {
                // If opening throws, the new document is closed.
                isok = doc.DocManager.OpenDocument(file);
            }
            catch
            {
                this.ActiveMdiChild?.Close();
                return;
            }
            if (!isok)
            {
                doc.Close();
            }
        }

        /// <summary>
        /// Creates a maximized child, points the drawArea field at its canvas, zeroes the label
        /// direction and Common.Zoom, sets Common.TempletType to 0 and fits the view; any exception
        /// becomes a message box.
        /// </summary>
        public void CommandNew()
        {
            try
            {
                DrawTools.Main NewForm = new DrawTools.Main(this);
                NewForm.MdiParent = this;
                NewForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                NewForm.Show();
                this.drawArea = ((DrawTools.Main)ActiveMdiChild).drawArea;
                drawArea.direct = 0;//标签旋转方向归零

                // Common.Zoom is 0 when Zoomadapt runs here; syWindows_Click instead sets a fixed
                // factor before calling it.
                Common.Zoom = 0;
                Common.TempletType = 0;

                NewForm.Zoomadapt();
            }
            catch
            {
                MessageBox.Show("新建模版失败！", "错误");
            }
        }

        /// <summary>
        /// Like CommandNew but returns the child and leaves Common.TempletType alone. It returns
        /// null when the constructor throws, and the form itself when a later step fails.
        /// </summary>
        public Main CommandNewWithReturn()
        {
            DrawTools.Main NewForm = null;
            try
            {
                NewForm = new DrawTools.Main(this);
                NewForm.MdiParent = this;
                NewForm.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                NewForm.Show();
                this.drawArea = ((DrawTools.Main)ActiveMdiChild).drawArea;
                drawArea.direct = 0;//标签旋转方向归零
                Common.Zoom = 0;
                NewForm.Zoomadapt();
            }
            catch
            {
                MessageBox.Show("新建模版失败！", "错误");
            }
            return NewForm;
        }
        /// <summary>
        /// Hooked to Application.Idle in MainForm_Load; with a child open it does nothing, so
        /// enabling controls is left to callers of setStatus.
        /// </summary>
        public void SetStateOfControls()
        {
            if (ActiveMdiChild == null)
            {
                this.setStatus(false);
            }
        }

        /// <summary>
        /// Enables or disables the general editing controls together, then sets the data, paging,
        /// alignment, font and undo buttons from the active child's state; those later parts do not
        /// use the status argument.
        /// </summary>
        public void setStatus(bool status)
        {
            tool_ZoomIn.Enabled = status;
            statusStrip1.Enabled = status;
            toolStrip2.Enabled = status;
            tool_ZoomOut.Enabled = status;
            toolStripStatusLabel1.Enabled = status;
            status_Mouse.Enabled = status;
            tsDataBase.Enabled = status;
            UserLaber.Enabled = status;
            tool_Pointer.Enabled = status;
            tool_Rectangle.Enabled = status;
            tool_Image.Enabled = status;
            tool_Line.Enabled = status;
            tool_Text.Enabled = status;
            打印预览ToolStripMenuItem.Enabled = status;
            tool_barcode.Enabled = status;
            放大ToolStripMenuItem.Enabled = status;
            复制ToolStripMenuItem.Enabled = status;
            剪贴ToolStripMenuItem.Enabled = status;
            粘贴ToolStripMenuItem.Enabled = status;
            删除ToolStripMenuItem.Enabled = status;
            标签放小ToolStripMenuItem.Enabled = status;
            标签设置ToolStripMenuItem.Enabled = status;
            数据源设置ToolStripMenuItem.Enabled = status;
            syWindows.Enabled = status;
            printtoolStripButton.Enabled = status;
            previewtoolStripButton.Enabled = status;
            QRCodetoolStripButton.Enabled = status;
            leftrotatetoolStripButton.Enabled = status;
            rightrotatetoolStripButton.Enabled = status;
            toolStripMenuItem1.Enabled = status;
            recentFilesToolStripMenuItem.Enabled = status;
            toolStripSeparator1.Enabled = status;
            toolStripButton2.Enabled = status;

            //当被加入数据源时，控制菜单项是否可用
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            // The data menu items depend on the shared table having rows, whatever status is.
            if (frm != null && Common.DataSource != null && Common.DataSource.Rows.Count > 0)
            {
                更新数据库ToolStripMenuItem.Enabled = true;
                删除数据库ToolStripMenuItem.Enabled = true;
                查看数据库ToolStripMenuItem.Enabled = true;
            }
            else
            {
                更新数据库ToolStripMenuItem.Enabled = false;
                删除数据库ToolStripMenuItem.Enabled = false;
                查看数据库ToolStripMenuItem.Enabled = false;
            }
            //数据源数据预览显示状态
            isShowDataSourcePreviewButton(frm);

            //是否画了图形，控制文本排版工具按钮的可用性
            bool hasShowObj = hasDrawObjectShown(frm);
            //标签排版菜单
            toptoolStripButton.Enabled = hasShowObj;
            lefttoolStripButton.Enabled = hasShowObj;
            buttomtoolStripButton.Enabled = hasShowObj;
            righttoolStripButton.Enabled = hasShowObj;
            hmiddletoolStripButton.Enabled = hasShowObj;
            wmiddletoolStripButton.Enabled = hasShowObj;

            //选择了多个图形，才可以设置对齐
            if (hasShowObj && this.drawArea.TheLayers[0].Graphics.SelectionCount > 1)
            {
                // Reached with objects present and more than one selected in layer 0 of the
                // drawArea field; aligning objects to each other needs at least two.
                leftButton.Enabled = true;
                topButton.Enabled = true;
                rightButton.Enabled = true;
                buttomButton.Enabled = true;
            }
            else
            {
                leftButton.Enabled = false;
                topButton.Enabled = false;
                rightButton.Enabled = false;
                buttomButton.Enabled = false;
            }
            // Size, layer order, spacing and delete buttons need only objects on the canvas, not a
            // selection.
            heightbuttom.Enabled = hasShowObj;
            widthButton.Enabled = hasShowObj;
            sizeButton.Enabled = hasShowObj;
            firstButton.Enabled = hasShowObj;
            lastButton.Enabled = hasShowObj;
            mfbutton.Enabled = hasShowObj;
            mbButton.Enabled = hasShowObj;
            wequidistantButton.Enabled = hasShowObj;
            hequidistantButton.Enabled = hasShowObj;
            toolStripButton5.Enabled = hasShowObj;
            //是否有文本或二维码对象被选中，控制字体工具按钮的显示
            isShowTextOperateButton(frm);
            if (frm != null)
            {
                // Undo and redo follow the child's history.
                toolStripButton3.Enabled = frm.drawArea.CanUndo;
                toolStripButton4.Enabled = frm.drawArea.CanRedo;
            }
        }

        #region Business logic

        /// <summary>
        /// 数据源显示设置用户按钮
        /// </summary>
        public void isShowDataSourcePreviewButton(DrawTools.Main frm)
        {
            //匹配是否为当前子窗体
            if (ActiveMdiChild == frm)
            {
                // Also refreshes PrintTotalCount.
                bool hasdata = isUseDataSource(frm);
                if (hasdata)
                {
                    //如计记录数大于0则显示翻页按钮
                    int recordcount = this.PrintTotalCount - 1;
                    // recordcount is the last index: 51 labels give 50. Record 50 enables first
                    // and prev, record 0 enables last and next, and anything between enables all
                    // four.
                    if (recordcount <= 0)
                    {
                        first.Enabled = false;
                        last.Enabled = false;
                        prev.Enabled = false;
                        next.Enabled = false;
                    }
                    else
                    {
                        //根据当前记录索引情况进行处理
                        if (frm.CurrentRecord >= recordcount)
                        {
                            first.Enabled = true;
                            last.Enabled = false;
                            prev.Enabled = true;
                            next.Enabled = false;
                        }
                        else if (frm.CurrentRecord < 1)
                        {
                            first.Enabled = false;
                            last.Enabled = true;
                            prev.Enabled = false;
                            next.Enabled = true;
                        }
                        else
                        {
                            first.Enabled = true;
                            last.Enabled = true;
                            next.Enabled = true;
                            prev.Enabled = true;
                        }
                    }
                }
                else
                {
                    first.Enabled = false;
                    last.Enabled = false;
                    prev.Enabled = false;
                    next.Enabled = false;
                }
            }
            else
            {
                first.Enabled = false;
                last.Enabled = false;
                prev.Enabled = false;
                next.Enabled = false;
            }
        }

        //是否使用数据源设置
        // This has a side effect. With data present, PrintTotalCount becomes datacount + 1; for
        // example, 51 rows gives datacount 50 and PrintTotalCount 51. With no data it goes back
        // to 1, so callers that read PrintTotalCount call this first.
        public bool isUseDataSource(DrawTools.Main frm)
        {
            bool reVal = false;
            int datacount = getDataTotalCount(frm);
            if (datacount > 0)
            {
                reVal = true;
                //总发送份数为数据源总条数+1
                PrintTotalCount = datacount + 1;
            }
            else
            {
                PrintTotalCount = 1;
            }

            return reVal;
        }

        //获取数据源记录条数
        public int getDataTotalCount(DrawTools.Main frm)
        {
            int reVal = 0;
            if (frm != null)
            {
                // Takes the largest Rows.Count − 1 over layer-0 objects of database or number
                // type: tables of 20 and 51 rows give 50, and an empty table leaves the value
                // unchanged.
                for (int i = 0; i < frm.drawArea.TheLayers[0].Graphics.Count; i++)
                {
                    DrawTools.DrawObject o = frm.drawArea.TheLayers[0].Graphics[i];
                    if (o != null && (o.GetTextType == DrawObject.TextType.database || o.GetTextType == DrawObject.TextType.number))
                    {
                        if (o.DataSource != null && o.DataSource.Rows.Count - 1 > reVal)
                            reVal = o.DataSource.Rows.Count - 1;
                    }
                }

                //RFID数据行数同样参与计算，防止用户对象中文本行数少于数据源行数导致打印份数减少
                if (frm.drawArea.isRFIDLabel)
                {
                    // RFID rows count too when the canvas is an RFID label: the number list for
                    // number type, the shared table for database type.
                    if (frm.drawArea.GetRFIDTextType == DrawArea.RFIDTextType.number && frm.drawArea.RfidNumberList != null && frm.drawArea.RfidNumberList.Rows.Count - 1 > reVal)
                        reVal = frm.drawArea.RfidNumberList.Rows.Count - 1;

                    if (frm.drawArea.GetRFIDTextType == DrawArea.RFIDTextType.database && Common.DataSource != null && Common.DataSource.Rows.Count - 1 > reVal)
                        reVal = Common.DataSource.Rows.Count - 1;
                }

                if (reVal < 0)
                {
                    reVal = 0;
                }
            }
            return reVal;
        }

        /// <summary>
        /// True when layer 0 holds any object, selected or not.
        /// </summary>
        public bool hasDrawObjectShown(DrawTools.Main frm)
        {
            bool reval = false;
            if (frm != null && frm.drawArea.TheLayers[0].Graphics.Count > 0)
            {
                reval = true;
            }
            return reval;
        }

        //是否有文本或条码对象被选中，从而控制按钮显示
        public void isShowTextOperateButton(DrawTools.Main frm)
        {
            // Walks layer 0's selection. Text turns on all font controls; a barcode turns them on
            // only when isResizeFontSize is true, and then limits them to the font subset; any
            // other selected type turns everything off and stops the walk.
            bool isShowBarCodeButton = false;
            bool SelectBarcodeOrDrawText = false;
            if (frm != null && frm.drawArea.TheLayers[0].Graphics.Count > 0)
            {
                int nLen = frm.drawArea.TheLayers[0].Graphics.Count;
                for (int i = 0; i < nLen; i++)
                {
                    DrawTools.DrawObject o = frm.drawArea.TheLayers[0].Graphics[i];
                    if (o.Selected)
                    {
                        //文本,显示全部字体按钮
                        if (o is DrawTools.DrawText)
                        {
                            SelectBarcodeOrDrawText = true;
                            continue;
                        }

                        //选中一维码,只显示字体子集
                        if (o is DrawTools.DrawBarcode)
                        {
                            if (((DrawBarcode)o).isResizeFontSize())
                            {
                                isShowBarCodeButton = true;
                                SelectBarcodeOrDrawText = true;
                            }
                            else
                            {
                                ((DrawBarcode)o).TheFont = null;
                                // A barcode that cannot resize its font has TheFont cleared and
                                // the boxes show the defaults from setBarCodeFont, so this changes
                                // the object, not just the toolbar.
                                setBarCodeFont((DrawBarcode)o);
                            }
                            continue;
                        }

                        //已经无文本与一维码，则退出循环
                        SelectBarcodeOrDrawText = false;
                        // With a text and a rectangle selected, the controls end up disabled
                        // whichever of the two comes first.
                        break;
                    }
                }
            }
            //控制字样(FONT)相关按钮
            fontfamily.Enabled = SelectBarcodeOrDrawText;
            size.Enabled = SelectBarcodeOrDrawText;
            bold.Enabled = SelectBarcodeOrDrawText;
            I.Enabled = SelectBarcodeOrDrawText;
            U.Enabled = SelectBarcodeOrDrawText;
            A.Enabled = SelectBarcodeOrDrawText;
            color.Enabled = SelectBarcodeOrDrawText;
            leftalgin.Enabled = SelectBarcodeOrDrawText;
            centeraglin.Enabled = SelectBarcodeOrDrawText;
            rightaglin.Enabled = SelectBarcodeOrDrawText;

            //仅仅一维码和DataMatrix码
            if (isShowBarCodeButton)
            {
                // With a qualifying barcode selected, A, color and the alignment buttons stay off
                // even when text is selected too.
                A.Enabled = false;
                color.Enabled = false;
                leftalgin.Enabled = false;
                centeraglin.Enabled = false;
                rightaglin.Enabled = false;
            }
        }

        #endregion

        #region Public action
        /// <summary>
        /// Called with the pointer position text; it also refreshes the data and label-size labels
        /// on every call.
        /// </summary>
        public void setstatus_Mouse(string str)
        {
            status_Mouse.Text = " 当前坐标:" + str;
            SetDataBase();
        }

        public void SetDataBase()
        {

            // Points the drawArea field at the active child's canvas.
            this.drawArea = ((DrawTools.Main)ActiveMdiChild).drawArea;

            int width = 0;
            if (Common.DataSource != null)
            {
                // Row and column counts come from the shared table, the file name from the canvas
                // owner's ExcelPath.
                this.tsDataBase.Text = "       已导入数据库:" + Common.DataSource.Rows.Count + "行 " + Common.DataSource.Columns.Count + "列 文件名称:"
                + drawArea.Owner.ExcelPath;
                SetRow();
            }
            else
            {
                this.tsDataBase.Text = "";
            }
            int height = 0;
            width = drawArea.H; //旋转后宽度需要重新计算宽高对调
            height = drawArea.H;
            // Shows the label's W and H.
            this.lblInfo.Text = "       " + "标签:宽度" + drawArea.W + " 高度：" + height;

            // The label size is published in Common.LableWidth and Common.LableHeight on every
            // call.
            Common.LableWidth = drawArea.W;
            Common.LableHeight = drawArea.H;
        }

        /// <summary>
        /// Shows the 1-based record position over PrintTotalCount after isUseDataSource refreshes
        /// it: record 9 of 51 shows 10/51. A record past the end, for example 60 after the data
        /// shrank, is pulled back to index 50 and the canvas redrawn.
        /// </summary>
        private void SetRow()
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            if (isUseDataSource(frm))
            {
                int number = 0;
                int currentNumber = frm.CurrentRecord;

                // A record index equal to PrintTotalCount is shown as that number rather than one
                // more.
                if (currentNumber == this.PrintTotalCount)
                {
                    number = currentNumber;
                }
                else
                {
                    number = currentNumber + 1;
                }

                if (number > this.PrintTotalCount)
                {
                    number = this.PrintTotalCount;
                    frm.CurrentRecord = number - 1;
                    drawArea.Refresh();
                }

                this.lblRow.Text = "记录集：" + number + "/" + this.PrintTotalCount;

            }
            else
            {
                this.lblRow.Text = "";
            }
        }

        public void setZoomStatus(string str)
        {
            this.toolStripStatusLabel2.Text = "标签放大系数:" + str;
        }
        #endregion

        /// <summary>
        /// KeyPreview is on, so these shortcuts reach the form before the focused control. Every
        /// shortcut needs Ctrl, and none works without an open document.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (ActiveMdiChild == null)
            {
                return;
            }
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            //按下ctrl组合键
            if (e.Control)
            {
                //按下Ctrl+N
                if (e.KeyCode == Keys.N)
                {
                    toolStripButton1_Click(sender, e);
                }

                //按下Ctrl+O
                if (e.KeyCode == Keys.O)
                {
                    打开OToolStripMenuItem_Click(sender, e);
                }

                //按下Ctrl+S
                if (e.KeyCode == Keys.S)
                {
                    CommandSave();
                }

                //按下Ctrl+P
                if (e.KeyCode == Keys.P)
                {
                    打印ToolStripMenuItem_Click(sender, e);
                }

                //按下Ctrl+L
                if (e.KeyCode == Keys.L)
                {
                    // Printing is set around the preview as well; the preview handler also clears
                    // it in finally.
                    DrawTools.IsPrint.Printing = true;
                    打印预览ToolStripMenuItem_Click(sender, e);
                    DrawTools.IsPrint.Printing = false;
                }

                //按下Ctrl+D
                if (e.KeyCode == Keys.D)
                {
                    toolStripButton2_Click(sender, e);
                }
                //按下Ctrl+0
                if (e.KeyCode == Keys.D0)
                {
                    // Ctrl+0 opens an else-if chain, so at most one of the paging keys below is
                    // handled per press; the letter shortcuts above are separate ifs.
                    适应大小ToolStripMenuItem_Click(sender, e);
                }

                //向下方向 最后一条记录
                else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.End)
                {
                    // isUseDataSource refreshes PrintTotalCount before the paging handler uses it,
                    // and paging keys are ignored without data.
                    if (isUseDataSource(frm))
                    {
                        last_Click(sender, e);
                    }
                }

                //向上方向 第一条记录
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Home)
                {
                    if (isUseDataSource(frm))
                    {
                        first_Click(sender, e);
                    }
                }

                //向左方向 上一条记录
                else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.PageUp)
                {
                    if (isUseDataSource(frm))
                    {
                        prev_Click(sender, e);
                    }
                }

                //向右方向 下一条记录
                else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.PageDown)
                {
                    if (isUseDataSource(frm))
                    {
                        next_Click(sender, e);
                    }
                }


            }
        }

        //撤销 
        private void toolStripButton3_Click_3(object sender, EventArgs e)
        {
            // Undo and redo act on the active child's canvas and do nothing with none open.
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            if (frm != null)
            {
                frm.drawArea.Undo();
            }
        }

        //重做 
        private void toolStripButton4_Click_2(object sender, EventArgs e)
        {
            DrawTools.Main frm = (DrawTools.Main)ActiveMdiChild;
            if (frm != null)
            {
                frm.drawArea.Redo();
            }
        }

        //左旋转
        private void leftrotatetoolStripButton_Click_1(object sender, EventArgs e)
        {
            commandrotate(-90);
        }

        //右旋转
        private void rightrotatetoolStripButton_Click_1(object sender, EventArgs e)
        {
            commandrotate(90);
        }

        /// <summary>
        /// Picks a fixed Common.Zoom from the label size, later tests overriding earlier ones, then
        /// refits. W 120 and H 100 go 3.0, then 2.5 for W ≥ 110, then 1.0 for H from 90 to 135. H
        /// 75 goes 2.0, then 1.5. H from 200 to 320 also turns the label 90 degrees at 1.0, and H ≥
        /// 500 turns it at 0.5.
        /// </summary>
        private void syWindows_Click(object sender, EventArgs e)
        {
            Common.Zoom = 3.0f;

            if (drawArea.W >= 110)
            {
                Common.Zoom = 2.5f;
            }
            if (drawArea.H >= 170)
            {
                Common.Zoom = 0.75f;
            }
            if (drawArea.H < 170 && drawArea.H >= 160)
            {
                Common.Zoom = 0.8f;

            }
            if (drawArea.H < 160 && drawArea.H >= 145)
            {
                Common.Zoom = 0.9f;

            }
            if (drawArea.H < 145 && drawArea.H >= 135)
            {
                Common.Zoom = 0.9f;

            }
            if (drawArea.H < 135 && drawArea.H >= 90)
            {
                Common.Zoom = 1.0f;
            }
            if (drawArea.H < 90 && drawArea.H >= 78)
            {
                Common.Zoom = 1.5f;
            }
            if (drawArea.H < 78 && drawArea.H >= 60)
            {
                Common.Zoom = 2.0f;
            }
            if (drawArea.H <= 78 && drawArea.H >= 70)
            {
                Common.Zoom = 1.5f;
            }
            if (drawArea.H < 70 && drawArea.H >= 60)
            {
                Common.Zoom = 2.0f;
            }
            if (drawArea.H < 60 && drawArea.H >= 50)
            {
                Common.Zoom = 2.5f;
            }

            //没设置单位，默认为毫米，小于200当长宽不设置处理
            if (drawArea.H >= 500)
            {
                drawArea.direct = 90; //12.7的管状帽只能旋转90度打印
                Common.Zoom = 0.5f;
            }
            if (drawArea.H >= 200 && drawArea.H <= 320)
            {
                drawArea.direct = 90; //旋转90度
                Common.Zoom = 1.0f; //缩小一倍
            }           

            //获取通用设置值
            ((Main)ActiveMdiChild).Zoomadapt();
            this.drawArea.Refresh();
        }

        /// <summary>
        /// Deletes the selection through the child, then builds an UndoManager over the layers and
        /// clears its history.
        /// </summary>
        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {
            //删除对象
            //判断正在画的图元不为空

            if (ActiveMdiChild == null)
            {
                return;
            }
            ((DrawTools.Main)ActiveMdiChild).delcommand();

            //清空撤销记录链

            DrawTools.UndoManager undomanager = new UndoManager(drawArea.TheLayers);
            undomanager.ClearHistory();
        }

        /// <summary>
        /// Starts Update.exe from the startup folder with that folder as working directory, then
        /// closes the form.
        /// </summary>
        private void 检查更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string pathStr = Application.StartupPath;
            string exeName = "Update.exe";
            // Without the updater next to the program only a warning is shown.
            if (File.Exists(Path.Combine(pathStr, exeName)))
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.FileName = Path.Combine(pathStr, exeName);
                process.StartInfo.WorkingDirectory = pathStr;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                this.Close(); // as 文件>退出: on Mono, Application.Exit hangs when MainForm_Close calls Environment.Exit
                // Reached only when the close did not end the process, as with Common.NoClose set;
                // it then blocks until the updater exits.
                process.WaitForExit();
            }
            else
            {
                MessageBox.Show("请将升级程序与主程序置于相同目录，并重试！", "警告");
            }

        }

        private void 模板更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TempletDownLoad frm = new TempletDownLoad();
            frm.ShowDialog();
        }
        /// <summary>
        /// 清除转为位图文件
        /// </summary>
        private void clearTempBitmap()
        {
            // Deletes every .bmp directly in the startup folder, not only the page files from
            // NoDriverPrint; subfolders are not searched. An exception from Delete, for instance
            // for a file in use, reaches the caller.
            string path = Application.StartupPath;
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] myfis = di.GetFiles("*.bmp");
            foreach (FileInfo fi in myfis)
            {
                fi.Delete();
            }
        }
    }
}
