/*
 * Prints a label through the PrintDocument that MainForm's private LoadPrintSetting builds. One
 * test renders it into a PreviewPrintController to check page size, pixels and which record texts
 * were drawn; another sends it to a PostScript file that Ghostscript rasterises to measure printed
 * box sizes. The Text subclass records TheText on each draw made while IsPrint.Printing is true,
 * which is how per-record output is observed. IsPrint.Printing and Common.DataSource are static,
 * so they are set only around printing and reset in finally. A further test checks that removing
 * the only data-bound object turns isUseDataSource false and leaves PrintTotalCount at 1.
 */
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using DrawTools;
using LannoLia;
using Xunit;

namespace LannoLia.Tests
{
    // 驱动打印与预览：LoadPrintSetting 的 PrintDocument 经 pd_PrintPage 画到预览页（需已装打印机，CI 有 CUPS 的 PDF 队列）
    public class PrintTests
    {
        /// <summary>
        /// OnLoad is emptied so Show() skips the base start-up handling and raises no Load event.
        /// </summary>
        private class Form : MainForm
        {
            protected override void OnLoad(System.EventArgs e) { }
        }

        private class Text : DrawText
        {
            public List<string> Printed = new List<string>();
            public Text() : base(10, 10) { }
            /// <summary>
            /// The same object is drawn for the screen too, so only draws made while printing are
            /// recorded; base.Draw runs first so painting is unchanged.
            /// </summary>
            public override void Draw(Graphics g) { base.Draw(g); if (IsPrint.Printing) Printed.Add(TheText); }
        }

        [Theory]
        [InlineData(false, new[] { "Alpha", "Bravo", "Charlie" })]
        [InlineData(true, new[] { "Bravo" })]
        public void PrintGivesALabelSizedPagePerRecordWithItsRow(bool preview, string[] expected)
        {
            Form form = new Form();
            form.Show();
            form.CommandNew();
            Main doc = (Main)form.ActiveMdiChild;
            DataTable rows = new DataTable();
            rows.Columns.Add("Name");
            foreach (string s in new[] { "Alpha", "Bravo", "Charlie" }) rows.Rows.Add(s);
            Common.DataSource = rows;
            // The object gets the table as its own DataSource as well as Common's, and the column
            // to show is added to ValueColumnList below.
            Text text = new Text { GetTextType = DrawObject.TextType.database, DataSource = rows };
            text.ValueColumnList.Add("Name");
            doc.drawArea.TheLayers[0].Graphics.Add(text);
            doc.drawArea.TheLayers[0].Graphics.Add(new DrawRectangle(200, 130, 27, 21) { Filled = true, FillColor = Color.Black });
            // Record 1 is the row at index 1, Bravo; layer and document are both set so either one
            // read during printing agrees.
            doc.drawArea.TheLayers[0].Graphics.CurrentRecord = doc.CurrentRecord = 1;
            Assert.True(form.isUseDataSource(doc));
            // preview is a private field; the expectations show true prints only the current
            // record, Bravo, while false prints every row in order.
            typeof(MainForm).GetField("preview", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, preview);

            // A PreviewPrintController makes Print() render each page into an in-memory image
            // instead of sending it to a printer.
            var pd = (PrintDocument)typeof(MainForm).GetMethod("LoadPrintSetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            var controller = new PreviewPrintController();
            pd.PrintController = controller;
            // The finally also clears the data source and disposes the form, so a failed print
            // leaves no static state for later tests.
            IsPrint.Printing = true;
            try { pd.Print(); } finally { IsPrint.Printing = false; Common.DataSource = null; form.Dispose(); }

            Assert.Equal(expected, text.Printed);
            PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
            // PhysicalSize is in hundredths of an inch; 236 by 157 is the expected label page.
            Assert.Equal(new Size(236, 157), pages[0].PhysicalSize);
            // 画到标签右下角的方块落在纸的右下角：画布点按屏幕 dpi 换成 1/100 英寸
            using (Bitmap page = new Bitmap(pages[0].Image, 236, 157))
            {
                // At 96 dpi the rectangle's canvas span 200..227 by 130..151 becomes about
                // 208..236 by 135..157, reaching the page corner; 234,155 is therefore black,
                // while 205,132, inside the unscaled box, lies outside the scaled one.
                Assert.Equal(Color.Black.ToArgb(), page.GetPixel(234, 155).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), page.GetPixel(205, 132).ToArgb());
            }
        }

        // a label whose data-bound object was deleted prints and pages one record again
        [Fact]
        public void RemovingTheDataBoundObjectLeavesOneRecord()
        {
            Form form = new Form();
            form.Show();
            form.CommandNew();
            Main doc = (Main)form.ActiveMdiChild;
            DataTable rows = new DataTable();
            rows.Columns.Add("Name");
            foreach (string s in new[] { "Alpha", "Bravo", "Charlie" }) rows.Rows.Add(s);
            Text text = new Text { GetTextType = DrawObject.TextType.database, DataSource = rows };
            doc.drawArea.TheLayers[0].Graphics.Add(text);
            Assert.True(form.isUseDataSource(doc));
            doc.drawArea.TheLayers[0].Graphics.Remove(text);
            Assert.False(form.isUseDataSource(doc));
            form.Dispose();
            // PrintTotalCount is read after Dispose; with no data-bound object left it is 1.
            Assert.Equal(1, form.PrintTotalCount);
        }

        // 打印机的 Graphics（CUPS，打印到 PostScript 文件，用 gs 栅格化）：图片与二维码按框的大小出纸
        [Fact]
        public void PicturesAndTwoDimensionalCodesPrintAtTheirBoxSize()
        {
            Form form = new Form();
            form.Show();
            form.CommandNew();
            Main doc = (Main)form.ActiveMdiChild;
            using (Bitmap black = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(black)) g.Clear(Color.Black);
                // The bitmap is solid black so its printed extent can be found by brightness
                // alone.
                doc.drawArea.TheLayers[0].Graphics.Add(new DrawImage(20, 60, black));
            }
            DrawQRCode code = new DrawQRCode(110, 10) { Text = "DM-42", ShowCodeType = DrawQRCode.CodeType.DataMatrix };
            // The rectangle is set explicitly so the code has a known 50 by 50 box.
            code.Rectangle = new RectangleF(110, 10, 50, 50);
            doc.drawArea.TheLayers[0].Graphics.Add(code);
            string ps = Path.Combine(Path.GetTempPath(), "label-box-size.ps");
            var pd = (PrintDocument)typeof(MainForm).GetMethod("LoadPrintSetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // PrintToFile with a StandardPrintController writes PostScript to the file without
            // showing any dialog.
            pd.PrinterSettings.PrintToFile = true;
            pd.PrinterSettings.PrintFileName = ps;
            pd.PrintController = new StandardPrintController();
            IsPrint.Printing = true;
            try { pd.Print(); } finally { IsPrint.Printing = false; form.Dispose(); }
            // At -r100 one output pixel equals one hundredth of an inch, the page unit, so pixel
            // extents compare directly with box sizes.
            Process.Start("gs", "-q -sDEVICE=pnggray -r100 -o " + ps + ".png " + ps).WaitForExit();

            // 页面按 1/100 英寸一点栅格化：图片框 40、二维码框 50，出纸也是这么宽高（放大 96/72 时为 53 与 67）
            using (Bitmap page = new Bitmap(ps + ".png"))
            {
                Rectangle picture = Rectangle.Empty, matrix = Rectangle.Empty;
                // Only the top 110 rows are scanned; dark pixels left of x 100 grow the picture's
                // bounds, the rest the code's, since the picture spans x 20..60 and the code
                // starts at 110.
                for (int x = 0; x < page.Width; x++)
                    for (int y = 0; y < 110; y++)
                        if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        {
                            Rectangle dot = new Rectangle(x, y, 1, 1);
                            if (x < 100) picture = picture.IsEmpty ? dot : Rectangle.Union(picture, dot);
                            else matrix = matrix.IsEmpty ? dot : Rectangle.Union(matrix, dot);
                        }
                // The ranges allow a few pixels of edge spread from rasterising.
                Assert.InRange(picture.Width, 39, 42);
                Assert.InRange(picture.Height, 39, 42);
                Assert.InRange(matrix.Width, 49, 53);
                Assert.InRange(matrix.Height, 49, 53);
            }
        }
    }
}
