/*
 * Tests lower-level helpers without a main window. They cover serial-number generation by Sequence
 * and reading .xls sheets into DataTables, with and without a header row and from sheets that
 * start after column A. They also cover the bitmap conversions used for driverless printing:
 * flattening alpha, and thresholding to one bit per pixel. Each workbook is built with NPOI and
 * written to a uniquely named temp file before it is read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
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
            // Step 2 and Record 3 give three values. Hex up from 0x1A gives 26, 28, 30, written as
            // eight lowercase hex digits: 0000001a, 0000001c, 0000001e. Decimal with Incremental 1
            // counts down: 10, 8, 6.
            Sequence seq = new Sequence { SequenceHexName = hexName, SequenceFirst = first, SequenceStep = 2, SequenceRecord = 3, SequenceIncremental = down };
            var rows = seq.getSequenceList().Rows;
            string[] got = new string[rows.Count];
            // The numbers are read back from the "xuliehao" column of the generated table.
            for (int i = 0; i < rows.Count; i++) got[i] = rows[i]["xuliehao"].ToString();
            Assert.Equal(expected, string.Join(",", got));
        }

        [Fact]
        public void ExcelSheetReadsBackWithOrWithoutHeaderNames()
        {
            // A GUID file name keeps runs from colliding over the same file.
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

            // With the header flag on, row 0 supplies the column names, leaving two data rows. The
            // numeric cell 1002 reads back as the text "1002".
            var named = excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, true);
            Assert.Equal(new[] { "Name", "Code" }, new[] { named.Columns[0].ColumnName, named.Columns[1].ColumnName });
            Assert.Equal(2, named.Rows.Count);
            Assert.Equal("1002", named.Rows[1]["Code"].ToString());

            // With the header flag off, columns get the names F1, F2 and so on, and the header row
            // stays as the first of three data rows.
            var plain = excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, false);
            Assert.Equal("F1", plain.Columns[0].ColumnName);
            Assert.Equal(3, plain.Rows.Count);
            Assert.Equal("Name", plain.Rows[0][0].ToString());
        }

        // a sheet from rows of cells: null leaves the cell out, a bool or double makes a boolean or numeric cell
        private static string Xls(params object[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            HSSFWorkbook book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            // Row and cell indexes follow the array positions exactly, so a leading null in every
            // row leaves column A empty and the table starts at column B.
            for (int i = 0; i < rows.Length; i++)
            {
                var row = sheet.CreateRow(i);
                for (int j = 0; j < rows[i].Length; j++)
                {
                    if (rows[i][j] is bool b) row.CreateCell(j).SetCellValue(b);
                    else if (rows[i][j] is double d) row.CreateCell(j).SetCellValue(d);
                    else if (rows[i][j] != null) row.CreateCell(j).SetCellValue((string)rows[i][j]);
                }
            }
            using (FileStream fs = File.Create(path)) book.Write(fs);
            return path;
        }

        // column names, then each row's values
        private static string Text(DataTable t)
        {
            // For example, a table with columns Name and Code and one row item1, 1001 gives
            // "Name,Code;item1|1001".
            var lines = new List<string> { string.Join(",", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) };
            foreach (DataRow r in t.Rows) lines.Add(string.Join("|", r.ItemArray));
            return string.Join(";", lines);
        }

        [Fact]
        public void ExcelSheetKeepsEachValueUnderItsColumnWhenTheSheetStartsPastColumnA()
        {
            // a table from column B with a boolean header cell, read by sheet index (the data source) and by sheet name
            string path = Xls(new object[] { null, "Name", true, "Code" }, new object[] { null, "item1", "x", 1001d });
            // The boolean header cell becomes the column name "TRUE", and the empty column A gives
            // no column. Reading by sheet index and by sheet name must both yield exactly this
            // table.
            Assert.Equal("Name,TRUE,Code;item1|x|1001", Text(excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, true)));
            Assert.Equal("Name,TRUE,Code;item1|x|1001", Text(OpExcel.ImportDataTableFromExcel(path, "Sheet1", 0)));
            // the same without header
            path = Xls(new object[] { null, "b", "c" }, new object[] { null, "e", "f" });
            // Without a header, the names follow the sheet's own column letters: B becomes F2 and
            // C becomes F3, not F1 and F2.
            Assert.Equal("F2,F3;b|c;e|f", Text(excelinput2.DataSourceHelper.DataSourceToDataTable(path, 0, false)));
        }

        [Fact]
        public void NoAlphaConversionTurnsTransparentWhiteAndKeepsColours()
        {
            // Pixel 0 is fully transparent and pixel 1 is half transparent (alpha 128). The
            // transparent pixel must turn white, while the other keeps its RGB with alpha 255
            // rather than being blended toward white.
            Bitmap bmp = new Bitmap(2, 1);
            bmp.SetPixel(0, 0, Color.Transparent);
            bmp.SetPixel(1, 0, Color.FromArgb(128, 10, 20, 30));
            Bitmap result = NODriverPrint.ConvertToNoAlpha(bmp);
            Assert.Equal(Color.White.ToArgb(), result.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), result.GetPixel(1, 0).ToArgb());
        }

        [Fact]
        public void OneBitConversionKeepsTheLastPixelsOfARowWhoseWidthIsNotAMultipleOfEight()
        {
            // A width of 15 fills one byte with 8 pixels and leaves 7 pixels for a partial second
            // byte in each row. Pixel 13 of the second row lies in that partial byte, and pixel 14
            // is the last pixel of the row.
            Bitmap bmp = new Bitmap(15, 2);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
            bmp.SetPixel(13, 1, Color.Black);
            Bitmap bit = NODriverPrint.GTo2Bit(NODriverPrint.RgbToGrayScale(bmp));
            Assert.Equal(Color.Black.ToArgb(), bit.GetPixel(13, 1).ToArgb());
            Assert.Equal(Color.White.ToArgb(), bit.GetPixel(14, 1).ToArgb());
        }
    }
}
