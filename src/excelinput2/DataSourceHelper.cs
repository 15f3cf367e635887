/*
 * Wraps the Excel import so that any exception is logged together with the file path and turned
 * into a null result, which callers must check for.
 */
using System;
using System.Data;
using DrawTools;
using DrawTools.ClassUI;

namespace excelinput2
{
    /// <summary>
    /// 读取 Excel 数据源（经 NPOI，.xls）；读不出工作簿（如文件已移走）时记日志并返回 null
    /// </summary>
    public static class DataSourceHelper
    {
        public static DataTable DataSourceToDataTable(string path, int sheetIndex, bool isCellName)
        {
            try
            {
                return OpExcel.ImportDataTableFromExcel(path, sheetIndex, 0, isCellName);
            }
            catch (Exception ex)
            {
                SystemLogs.RecordLogs(ex, "读取数据源失败：" + path);
                return null;
            }
        }
    }
}
