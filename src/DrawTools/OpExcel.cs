/*
 * Reads one worksheet of an Excel file into ADO.NET tables, either through an OLE DB provider
 * query or by walking cells with NPOI. The OLE DB route tries the ACE provider first and falls
 * back to Jet. It then lists the workbook's tables from the connection schema and fills a DataSet
 * from a select over the chosen sheet. The NPOI routes open the stream as a binary .xls workbook
 * and build string-named columns from a header row until the first missing or blank header cell,
 * then copy rows until one has a blank first column. Each path-based overload opens the file and
 * hands the stream to its stream-based twin, which closes it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using MyControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
namespace DrawTools
{


    /// <summary>
    /// Holds no state; each method opens and releases its own connection or workbook per call.
    /// </summary>
    public class OpExcel
    {
        #region excel表访问将表添加至Datagridview里
        /// <summary>
        /// 读取excel文件数据并返回到datagridview
        /// </summary>
        /// <param name="tablename">tablename为""为默认第一个表，否则就为当前表1</param>
        /// <param name="hasHeader">是否有标题flag为真表示excel里第一行为列名，假则不是为数据</param>
        public DataSet EcxelToDataGridView(string filePath, string tablename, Boolean hasHeader)
        {
            // hdr ends as YES when hasHeader is true and NO otherwise, and goes into the HDR
            // setting of both connection strings.
            string hdr = "YES";
            if (hasHeader)
            {
                hdr = "YES";
            }
            else
            {
                hdr = "NO";
            }
            // HDR follows hasHeader and IMEX=1 makes the provider read mixed-type columns as text;
            // the ACE provider opens both .xls and .xlsx.
            string str = "Provider=Microsoft.Ace.OleDb.12.0;" + "data source=" + filePath + ";Extended Properties='Excel 12.0;HDR=" + hdr + "; IMEX=1'"; //此连接可以操作.xls与.xlsx文件
            // If Open fails here, this connection is disposed and replaced, so the finally block
            // disposes whichever connection was created last.
            OleDbConnection conn = new OleDbConnection(str);
            try
            {
                try
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                }
                catch
                {
                    conn.Dispose();
                    // The Jet 4.0 fallback with Excel 8.0 reads .xls only; str is overwritten so
                    // the later adapter uses this same provider string.
                    str = "Provider=Microsoft.Jet.oleDb.4.0;" + "data source=" + filePath + ";Extended Properties='Excel 8.0;HDR=" + hdr + ";IMEX=1'";
                    conn = new OleDbConnection(str);
                    try
                    {
                        if (conn.State != ConnectionState.Open)
                        {
                            conn.Open();
                        }
                    }
                    catch
                    {
                        // Neither provider opened the file: its real error goes to the caller.
                        throw;
                    }
                }
                string strExcel = "";    //连接excel语句
                OleDbDataAdapter myCommand = null;
                DataSet ds = null;
                //取得连接excel的所有表格
                DataTable dtExcel = conn.GetSchema("Tables");
                DataTableReader dtReader = new DataTableReader(dtExcel);
                // sheets is sized from the schema row count and filled in reader order, so
                // sheets[0] is the first listed table; with no tables, the default branch below
                // indexes an empty array and throws.
                string[] sheets = new string[dtExcel.Rows.Count];
                int i = 0;
                while (dtReader.Read())
                {
                    sheets[i] = dtReader["Table_Name"].ToString();
                    i++;
                }
                if (tablename == "")
                {
                    strExcel = "select  * from [" + sheets[0].Trim() + "]";
                    tablename = sheets[0].Trim();
                }
                else
                {
                    // The name is trimmed and any ']' is removed so it cannot end the bracketed
                    // identifier early, e.g. "Data]x" becomes [Datax].
                    strExcel = "select  * from [" + tablename.Trim().Replace("]", "") + "]";
                }
                // The adapter is given the connection string rather than conn, so Fill opens and
                // closes its own connection with the same provider string that opened above.
                myCommand = new OleDbDataAdapter(strExcel, str);
                ds = new DataSet();
                try
                {
                    // The result table is always named table1; a failed query, such as one naming
                    // an unknown sheet, returns null rather than throwing, while a failed open
                    // throws.
                    myCommand.Fill(ds, "table1");
                    return ds;
                }
                catch
                {
                    return null;
                }
            }
            finally
            {
                // Runs on every exit, including the rethrow from the fallback open and both
                // returns.
                conn.Dispose();
            }
        }
        /// <summary>
        /// 通过NPOI读取excel中一个sheet里的数据
        /// </summary>
        /// <param name="excelFileStream">excel文件流</param>
        /// <param name="sheetName">sheet名</param>
        /// <param name="headerRowIndex">标题索引</param>
        /// <returns>datatable数据表</returns>
        public static DataTable ImportDataTableFromExcel(Stream excelFileStream, string sheetName, int headerRowIndex)
        {
            // HSSFWorkbook parses only the binary .xls format, so the stream must hold such a
            // workbook.
            HSSFWorkbook workbook = new HSSFWorkbook(excelFileStream);
            HSSFSheet sheet = (HSSFSheet)workbook.GetSheet(sheetName);
            // An unknown sheet name or a missing header row returns null before the stream is
            // closed, leaving the stream open for the caller.
            if (sheet == null)
            {
                return null;
            }

            DataTable data = new DataTable();
            HSSFRow headerRow = (HSSFRow)sheet.GetRow(headerRowIndex);
            if (headerRow == null)
            {
                return null;
            }

            // LastCellNum is one past the last cell index, so j < cellCount covers every header
            // cell. Example: header cells at 0..3 with cell 2 blank give cellCount 2 and columns
            // from cells 0 and 1 only, and data rows then copy cells 0 and 1.
            int cellCount = headerRow.LastCellNum;
            for (int j = headerRow.FirstCellNum; j < cellCount; j++)
            {
                if (headerRow.GetCell(j) == null)
                {
                    cellCount = j;
                    break;
                }
                if (headerRow.GetCell(j).CellType == CellType.String)
                {
                    if (headerRow.GetCell(j).StringCellValue.Trim() == "")
                    {
                        cellCount = j;
                        break;
                    }
                    // Columns get the default string type; two header cells with the same text
                    // make Columns.Add throw, since column names in a DataTable must be unique.
                    DataColumn column = new DataColumn(headerRow.GetCell(j).StringCellValue);
                    data.Columns.Add(column);
                }
                else if (headerRow.GetCell(j).CellType == CellType.Numeric)
                {
                    // A numeric header becomes the double's text, e.g. a cell holding 3 names the
                    // column "3"; a numeric cell is never treated as blank.
                    DataColumn column = new DataColumn(headerRow.GetCell(j).NumericCellValue + "");
                    data.Columns.Add(column);
                }
                else
                {
                    // Any other header cell (formula, boolean) is named by its text, so every
                    // position gets a column; a blank one ends the columns as above.
                    if ((headerRow.GetCell(j) + "").Trim() == "")
                    {
                        cellCount = j;
                        break;
                    }
                    DataColumn column = new DataColumn(headerRow.GetCell(j) + "");
                    data.Columns.Add(column);
                }

            }
            // Data rows start one row after the sheet's first row, not after headerRowIndex.
            // Reading stops at the first row whose cell under the first header is missing or
            // blank.
            for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)             {
                HSSFRow dataRow = (HSSFRow)sheet.GetRow(i);
                // A row missing from the sheet counts as the end, so anything after a fully empty
                // row is not read.
                if (dataRow == null || dataRow.GetCell(headerRow.FirstCellNum) == null || (dataRow.GetCell(headerRow.FirstCellNum) + "").Trim() == "")        
                 {
                    break;
                }
                DataRow row = data.NewRow();
                for (int j = headerRow.FirstCellNum; j < cellCount; j++)
                {
                    // Values are placed under their header's column and hold the cell object.
                    row[j - headerRow.FirstCellNum] = dataRow.GetCell(j);
                }
                data.Rows.Add(row);
            }

            // The caller's stream is closed here, and the path overload's using then disposes it
            // again, which FileStream allows.
            excelFileStream.Close();
            workbook = null;
            sheet = null;
            return data;
        }

        /// <summary>
        /// 通过NPOI读取excel中一个sheet里的数据
        /// </summary>
        /// <param name="excelFilePath">excel文件物理路径</param>
        /// <param name="sheetName">sheet名</param>
        /// <param name="headerRowIndex">标题索引</param>
        /// <returns>datatable数据表</returns>
        public static DataTable ImportDataTableFromExcel(string excelFilePath, string sheetName, int headerRowIndex)
        {
            // File.OpenRead throws if the path cannot be opened; the using block disposes the
            // stream after the inner call returns or throws.
            using (FileStream stream = File.OpenRead(excelFilePath))
            {
                return ImportDataTableFromExcel(stream, sheetName, headerRowIndex);
            }
        }

        /// <summary>
        /// 通过NPOI读取excel中一个sheet里的数据
        /// </summary>
        /// <param name="excelFileStream">excel文件流</param>
        /// <param name="sheetIndex">sheet索引</param>
        /// <param name="headerRowIndex">标题索引</param>
        /// <returns>datatable数据表</returns>
        public static DataTable ImportDataTableFromExcel(Stream excelFileStream, int sheetIndex, int headerRowIndex, Boolean hasHeader)
        {
            HSSFWorkbook workbook = new HSSFWorkbook(excelFileStream);
            // sheetIndex is zero-based, as GetSheetAt counts sheets from 0.
            HSSFSheet sheet = (HSSFSheet)workbook.GetSheetAt(sheetIndex);
            DataTable data = new DataTable();

            // headerRowIndex names the row that supplies column names when hasHeader is true, or
            // the first data row when it is false.
            HSSFRow headerRow = (HSSFRow)sheet.GetRow(headerRowIndex);
            if (headerRow == null)
            {
                return null;
            }

            // The same header stopping rules apply only when hasHeader is true. Columns start at the
            // first row's first cell.
            int cellCount = headerRow.LastCellNum;
            int firstCell = headerRow.FirstCellNum;
            for (int j = firstCell; j < cellCount; j++)
            {
                if (hasHeader)
                {
                    if (headerRow.GetCell(j) == null)
                    {
                        cellCount = j;
                        break;
                    }
                    if (headerRow.GetCell(j).CellType == CellType.String)
                    {
                        if (headerRow.GetCell(j).StringCellValue.Trim() == "")
                        {
                            cellCount = j;
                            break;
                        }
                        DataColumn column = new DataColumn(headerRow.GetCell(j).StringCellValue);
                        data.Columns.Add(column);
                    }
                    else if (headerRow.GetCell(j).CellType == CellType.Numeric)
                    {
                        DataColumn column = new DataColumn(headerRow.GetCell(j).NumericCellValue + "");
                        data.Columns.Add(column);
                    }
                    else
                    {
                        // Any other header cell (formula, boolean) is named by its text, so every
                        // position gets a column; a blank one ends the columns as above.
                        if ((headerRow.GetCell(j) + "").Trim() == "")
                        {
                            cellCount = j;
                            break;
                        }
                        DataColumn column = new DataColumn(headerRow.GetCell(j) + "");
                        data.Columns.Add(column);
                    }
                }

                else
                {
                    // Without a header, names follow absolute cell positions, e.g. cells starting
                    // at index 2 give F3, F4 and so on, and every cell position up to LastCellNum
                    // gets a column.
                    DataColumn column = new DataColumn("F" + (j + 1));
                    data.Columns.Add(column);
                }
            }
            if (!hasHeader)
            {
                // The row at headerRowIndex is itself data in this case, so it is added first,
                // ahead of the rows read below.
                DataRow row = data.NewRow();
                for (int j = firstCell; j < cellCount; j++)
                {
                    row[j - firstCell] = headerRow.GetCell(j);
                }
                data.Rows.Add(row);
            }

            // Rows after the sheet's first row are read until the first row whose cell in the
            // first column (firstCell) is missing or blank.
            for (int i = sheet.FirstRowNum + 1; i <= sheet.LastRowNum; i++)
            {
                HSSFRow dataRow = (HSSFRow)sheet.GetRow(i);
                // The stop test uses firstCell from the header row, not each row's own first cell.
                if (dataRow == null || dataRow.GetCell(firstCell) == null || (dataRow.GetCell(firstCell) + "").Trim() == "")
                {
                    break;
                }
                DataRow row = data.NewRow();
                // Each row copies only positions firstCell to cellCount - 1, so cells right of the
                // last column are dropped.
                for (int j = firstCell; j < cellCount; j++)
                {
                    row[j - firstCell] = dataRow.GetCell(j);
                }
                data.Rows.Add(row);
            }

            excelFileStream.Close();
            workbook = null;
            sheet = null;
            return data;
        }
        /// <summary>
        /// Opens the file and defers to the stream overload, so the same column, row and null rules
        /// apply.
        /// </summary>
        public static DataTable ImportDataTableFromExcel(string excelFilePath, int sheetIndex, int headerRowIndex, Boolean hasHeader)
        {
            using (FileStream stream = File.OpenRead(excelFilePath))
            {
                return ImportDataTableFromExcel(stream, sheetIndex, headerRowIndex, hasHeader);
            }
        }
    }
    #endregion
}
