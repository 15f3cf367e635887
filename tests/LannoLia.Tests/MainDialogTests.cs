using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DrawTools;
using excelinput2;
using NPOI.HSSF.UserModel;
using Xunit;

namespace LannoLia.Tests
{
    public class MainDialogTests
    {
        private static Main NewDocument()
        {
            Main main = new Main();
            main.drawArea = new DrawArea(main);
            main.drawArea.Initialize(main, null);
            return main;
        }

        private static void Workbook(string path, string name)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(name);
            using (FileStream fs = File.Create(path)) book.Write(fs);
        }

        // 设置>更新数据库: a workbook that was moved away keeps the old rows, one put back gives its new rows
        [Fact]
        public void ReloadKeepsTheDataWhileTheWorkbookIsMissing()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            Workbook(path, "pen");
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                Assert.Null(new DataSourceSettingDialogNew((Main)form.ActiveMdiChild).Apply(path, 0, true));
                MethodInfo reload = typeof(MainForm).GetMethod("更新数据库ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                File.Delete(path);
                reload.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
                Workbook(path, "ink");
                reload.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal("ink", Common.DataSource.Rows[0][0].ToString());
            }
            finally
            {
                Common.DataSource = null;
                form.Dispose();
                File.Delete(path);
            }
        }

        // 文件>保存 then 文件>打开 through the main window: Main's own save and load handlers write and read the label
        [Fact]
        public void SavedLabelOpensWithItsObjectsSizeAndData()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ctm");
            MainForm form = new NativePrintTests.Shell();
            try
            {
                form.Show();
                form.CommandNew();
                Main doc = (Main)form.ActiveMdiChild;
                doc.drawArea.W = 70;
                doc.drawArea.H = 50;
                GraphicsList g = doc.drawArea.TheLayers[0].Graphics;
                g.Add(new DrawText(10, 10, 80, 20, "", new Font("DejaVu Sans", 12f), Color.Black) { dtype = 1, TheText = "标签\r\n二行" });
                g.Add(new DrawBarcode(10, 40) { Text = "A-42" });
                g.Add(new DrawLine(5, 100, 150, 100));
                Common.DataSource = new DataTable();
                Common.DataSource.Columns.Add("Name");
                Common.DataSource.Rows.Add("pen");
                typeof(DocToolkit.DocManager).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(doc.DocManager, path);
                typeof(MainForm).GetMethod("CommandSave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Common.DataSource = null;
                typeof(MainForm).GetMethod("CommandOpen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null).Invoke(form, new object[] { path });

                Main opened = (Main)form.ActiveMdiChild;
                Assert.NotSame(doc, opened);
                Assert.Equal(new[] { 70, 50 }, new[] { opened.drawArea.W, opened.drawArea.H });
                GraphicsList back = opened.drawArea.TheLayers[0].Graphics;
                Assert.Equal(3, back.Count);
                for (int i = 0; i < 3; i++)
                {
                    Assert.IsType(g[i].GetType(), back[i]);
                    Assert.Equal(g[i].getPoints(), back[i].getPoints());
                }
                Assert.Equal("标签\r\n二行", ((DrawText)back[2]).TheText);
                Assert.Equal("A-42", ((DrawBarcode)back[1]).Text);
                Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
            }
            finally
            {
                Common.DataSource = null;
                form.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void DataSourceDialogReadsTheChosenSheetIntoTheDocument()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            HSSFWorkbook book = new HSSFWorkbook();
            book.CreateSheet("Sheet1").CreateRow(0).CreateCell(0).SetCellValue("x");
            var sheet = book.CreateSheet("Goods");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
            sheet.GetRow(0).CreateCell(1).SetCellValue("Code");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("pen");
            using (FileStream fs = File.Create(path)) book.Write(fs);
            Main main = NewDocument();
            var dlg = new DataSourceSettingDialogNew(main);

            Assert.NotNull(dlg.Apply("", 0, true));
            Assert.NotNull(dlg.Apply(Path.GetTempFileName(), 0, true));
            Assert.Null(dlg.Apply(path, 1, true));

            Assert.Equal("Name,Code", Common.DataSource.Columns[0].ColumnName + "," + Common.DataSource.Columns[1].ColumnName);
            Assert.Equal("pen", Common.DataSource.Rows[0][0].ToString());
            Assert.Equal(path, main.ExcelPath);
            Assert.Equal("Goods", main.TableName);
            Assert.True(main.drawArea.isEdit);
        }

        [Fact]
        public void LabelSettingsResizeTheLabelAndKeepDdfInStep()
        {
            Main main = NewDocument();
            DrawRectangle r = new DrawRectangle(10, 10, 40, 20);
            main.drawArea.TheLayers[0].Graphics.Add(r);
            new Labelset(main, null).Apply(80, 50, 90, true, 3);

            Assert.Equal(new[] { 80, 50, 90 }, new[] { main.drawArea.W, main.drawArea.H, main.drawArea.direct });
            Assert.Equal(new[] { 90f, 20, 40, 90 }, new[] { r.Rotation, r.Rectangle.Width, r.Rectangle.Height, r.direct });
            Assert.Equal(new[] { 80, 50 }, new[] { Common.LableWidth, Common.LableHeight });
            Assert.True(main.drawArea._layers.layer.isDDF && Common.isDDF);
            Assert.Equal(3, main.drawArea._layers.layer.ddfJX);
            Assert.Equal(3, Common.ddfJX);
            Assert.True(main.drawArea.isEdit);
        }

        // one OK that changes size and direction leaves the objects where ruler-corner turns and a resize do:
        // away from 0° the turn follows the resize, back to 0° it comes before it
        [Fact]
        public void LabelSettingsPlaceObjectsAsRulerTurnsAndResizing()
        {
            Main[] docs = { NewDocument(), NewDocument() };
            foreach (Main doc in docs)
            {
                doc.drawArea.TheLayers[0].Graphics.Add(new DrawRectangle(10, 10, 40, 20));
                doc.drawArea.TheLayers[0].Graphics.Add(new DrawLine(10, 100, 150, 100));
            }
            Action samePlaces = delegate
            {
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(docs[1].drawArea.TheLayers[0].Graphics[i].getPoints(), docs[0].drawArea.TheLayers[0].Graphics[i].getPoints());
                }
            };
            new Labelset(docs[0], null).Apply(80, 60, 90, false, 0);
            new Labelset(docs[1], null).Apply(80, 60, 0, false, 0);
            docs[1].Main_MouseClick(null, null);
            samePlaces();
            new Labelset(docs[0], null).Apply(60, 40, 0, false, 0);
            for (int i = 0; i < 3; i++)
            {
                docs[1].Main_MouseClick(null, null);
            }
            new Labelset(docs[1], null).Apply(60, 40, 0, false, 0);
            samePlaces();
        }

        [Fact]
        public void TemplateChooserMarksShippedTemplatesNew()
        {
            MainForm owner = (MainForm)FormatterServices.GetUninitializedObject(typeof(MainForm));
            GC.SuppressFinalize(owner);
            var chooser = new TempleteForm(owner);
            string shipped = Path.Combine(Application.StartupPath, "Templates", "download", "bank.ctm");

            Assert.False(chooser.Choose(""));
            Assert.Equal("", owner.OpenTempletPath);
            Assert.True(chooser.Choose(shipped));
            Assert.Equal(shipped, owner.OpenTempletPath);
            Assert.Equal(1, Common.TempletType);
            Assert.True(chooser.Choose(Path.Combine(Path.GetTempPath(), "own.ctl")));
            Assert.Equal(0, Common.TempletType);
        }
    }
}
