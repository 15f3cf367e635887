using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using DrawTools;
using LannoLia;
using Xunit;

namespace LannoLia.Tests
{
    // 驱动打印与预览：LoadPrintSetting 的 PrintDocument 经 pd_PrintPage 画到预览页（需已装打印机，CI 有 CUPS 的 PDF 队列）
    public class PrintTests
    {
        private class Form : MainForm
        {
            protected override void OnLoad(System.EventArgs e) { }
        }

        private class Text : DrawText
        {
            public List<string> Printed = new List<string>();
            public Text() : base(10, 10) { }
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
            Text text = new Text { GetTextType = DrawObject.TextType.database, DataSource = rows };
            text.ValueColumnList.Add("Name");
            doc.drawArea.TheLayers[0].Graphics.Add(text);
            doc.drawArea.TheLayers[0].Graphics.Add(new DrawRectangle(200, 130, 27, 21) { Filled = true, FillColor = Color.Black });
            doc.drawArea.TheLayers[0].Graphics.CurrentRecord = doc.CurrentRecord = 1;
            Assert.True(form.isUseDataSource(doc));
            typeof(MainForm).GetField("preview", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, preview);

            var pd = (PrintDocument)typeof(MainForm).GetMethod("LoadPrintSetting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            var controller = new PreviewPrintController();
            pd.PrintController = controller;
            IsPrint.Printing = true;
            try { pd.Print(); } finally { IsPrint.Printing = false; Common.DataSource = null; form.Dispose(); }

            Assert.Equal(expected, text.Printed);
            PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
            Assert.Equal(new Size(236, 157), pages[0].PhysicalSize);
            // 画到标签右下角的方块落在纸的右下角：画布点按屏幕 dpi 换成 1/100 英寸
            using (Bitmap page = new Bitmap(pages[0].Image, 236, 157))
            {
                Assert.Equal(Color.Black.ToArgb(), page.GetPixel(234, 155).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), page.GetPixel(205, 132).ToArgb());
            }
        }
    }
}
