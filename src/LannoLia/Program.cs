/*
 * Enables visual styles, has the template web service check for a new version synchronously before
 * any window opens, then runs MainForm. CommandLine rebuilds the arguments as quoted strings.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace LannoLia
{
    static class Program
    {
        /// <summary>
        /// 启动参数按 Windows 文件关联的格式给出（程序与文件名都加引号），MainForm_Load 按此解析
        /// </summary>
        public static string CommandLine
        {
            // Index 0 is the program path, so app.exe with a.ctm gives "app.exe" "a.ctm".
            get { return string.Join(" ", Environment.GetCommandLineArgs().Select(a => "\"" + a + "\"")); }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (DrawTools.cn.com.brimera.www.TemplateService ws = new DrawTools.cn.com.brimera.www.TemplateService())
            {
                ws.CheckNewVersion();
            }
            Application.Run(new MainForm());
        }
    }
}
