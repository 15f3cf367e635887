using System.Data;
using DrawTools;

namespace excelinput2
{
    /// <summary>
    /// 读取 Excel 数据源（经 NPOI，.xls）
    /// </summary>
    public static class DataSourceHelper
    {
        public static DataTable DataSourceToDataTable(string path, int sheetIndex, bool isCellName)
        {
            return OpExcel.ImportDataTableFromExcel(path, sheetIndex, 0, isCellName);
        }
    }
}
