using System;
using System.IO;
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
