using System;
using System.Drawing;
using System.IO;
using DrawTools;
using DrawTools.ClassUI;
using NPOI.HSSF.UserModel;
using Xunit;

namespace LannoLia.Tests
{
    public class FoundationTests
    {
        [Theory]
        [InlineData("16进制（0-9，A-F）", "1A", 0, "0000001a,0000001c,0000001e")]
        [InlineData("10进制（数字）", "10", 1, "10,8,6")]
        public void SequenceGivesTheNumbersItsSettingsDescribe(string hexName, string first, int down, string expected)
        {
            Sequence seq = new Sequence { SequenceHexName = hexName, SequenceFirst = first, SequenceStep = 2, SequenceRecord = 3, SequenceIncremental = down };
            var rows = seq.getSequenceList().Rows;
            string[] got = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++) got[i] = rows[i]["xuliehao"].ToString();
            Assert.Equal(expected, string.Join(",", got));
        }

        [Fact]
        public void ExcelSheetReadsBackWithOrWithoutHeaderNames()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            HSSFWorkbook book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            var head = sheet.CreateRow(0);
            head.CreateCell(0).SetCellValue("Name");
            head.CreateCell(1).SetCellValue("Code");
            for (int i = 1; i <= 2; i++)
            {
                var row = sheet.CreateRow(i);
                row.CreateCell(0).SetCellValue("item" + i);
                row.CreateCell(1).SetCellValue(1000 + i);
            }
            using (FileStream fs = File.Create(path)) book.Write(fs);

            var named = excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, true);
            Assert.Equal(new[] { "Name", "Code" }, new[] { named.Columns[0].ColumnName, named.Columns[1].ColumnName });
            Assert.Equal(2, named.Rows.Count);
            Assert.Equal("1002", named.Rows[1]["Code"].ToString());

            var plain = excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, false);
            Assert.Equal("F1", plain.Columns[0].ColumnName);
            Assert.Equal(3, plain.Rows.Count);
            Assert.Equal("Name", plain.Rows[0][0].ToString());
        }

        [Fact]
        public void NoAlphaConversionTurnsTransparentWhiteAndKeepsColours()
        {
            Bitmap bmp = new Bitmap(2, 1);
            bmp.SetPixel(0, 0, Color.Transparent);
            bmp.SetPixel(1, 0, Color.FromArgb(128, 10, 20, 30));
            Bitmap result = NODriverPrint.ConvertToNoAlpha(bmp);
            Assert.Equal(Color.White.ToArgb(), result.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), result.GetPixel(1, 0).ToArgb());
        }
    }
}
