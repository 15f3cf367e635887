/*
 * Process-wide static settings shared by the designer and the printing code. Also provides helpers
 * that detect a driverless printer and stamp the current time into text.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DrawTools
{
    /// <summary>
    /// 程序全局的设置与状态（进程内共享）
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 打印机点阵（横向_纵向 dpi）
        /// </summary>
        public enum DpiType
        {
            DPI300_300,
            DPI288_300,
            DPI203_300,
            DPI300_203,
            DPI180_300,
            DPI203_203
        }

        /// <summary>
        /// Printer resolution used until something else is chosen.
        /// </summary>
        public static DpiType dpiType = DpiType.DPI203_203;
        /// <summary>
        /// 导入的数据（数据库）
        /// </summary>
        public static DataTable DataSource = new DataTable();
        public static float Zoom = 0;
        /// <summary>
        /// Overwritten with the canvas's W and H each time a DrawArea paints.
        /// </summary>
        public static int LableWidth;
        public static int LableHeight;
        public static int NumStart = 1;
        public static int totalPages;
        public static int startPage = 1;
        public static int againCount = 1;
        public static int CutterDeviation;
        public static int CutMode;
        public static int Heidu = 10;
        public static int TestLabelMode;
        public static int ConnectPrinterType;
        public static int TempletType;
        public static int IsOpenTemplet;
        public static int HaveNewVersion;
        public static int qzModel;
        /// <summary>
        /// isDDF and ddfJX are copied from the layers whenever DrawArea.TheLayers is set.
        /// </summary>
        public static bool isDDF;
        public static int ddfJX;
        public static int ddfCount;
        public static bool NoClose;
        public static string defaultPrinter = "";
        public static PrintDocument printDocument;

        /// <summary>
        /// 是否连接了免驱动打印机：打印机库报告的连接类型大于0；库不存在时为false
        /// </summary>
        public static bool IsFree_drive_print()
        {
            // A missing printer library or entry point counts as no printer. Any other exception
            // propagates.
            try
            {
                return ClassUI.NODriverPrint.getConnectType() > 0;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// 把文本中的日期时间（以 0:00:00 标记）换成当前日期时间
        /// </summary>
        public static string UpdateTime(string text)
        {
            // Invariant culture keeps the digits and separators the same whatever the system
            // locale.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // The optional date part is four digits, a separator of -, / or ., a one- or two-digit
            // month and day, then a space. The whole match, date included, becomes the current
            // timestamp, and a bare "0:00:00" is replaced as well. Text without the marker is
            // returned unchanged.
            return Regex.Replace(text, @"(\d{4}[-/.]\d{1,2}[-/.]\d{1,2} )?0:00:00", now);
        }
    }

    /// <summary>
    /// 格式刷保存的字体
    /// </summary>
    public static class TextFormat
    {
        /// <summary>
        /// A single font instance shared by the whole process.
        /// </summary>
        public static System.Drawing.Font font = new System.Drawing.Font("宋体", 12);
    }
}
