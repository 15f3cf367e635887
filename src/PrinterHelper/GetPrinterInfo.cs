/*
 * Lists installed printers through PrinterSettings and takes each printer's driver, port and state
 * from the output of the lpoptions command. Options turns that output into a name-to-value map,
 * and every lookup falls back to an empty string or an unknown status when a key is missing or the
 * command cannot run.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PrinterHelper
{
    /// <summary>
    /// 本机打印机信息（Mono 下为 CUPS 队列；驱动、端口、状态取自 lpoptions）
    /// </summary>
    public static class GetPrinterInfo
    {
        public enum PrinterEnumFlags { PRINTER_ENUM_LOCAL = 2 }

        public struct PRINTER_INFO_2
        {
            public string pPrinterName, pDriverName, pPortName;
        }

        public static List<string> GetLocalPrinter()
        {
            List<string> printers = new List<string>();
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                printers.Add(name);
            }
            return printers;
        }

        public static PRINTER_INFO_2[] EnumPrinters(PrinterEnumFlags flags)
        {
            List<PRINTER_INFO_2> list = new List<PRINTER_INFO_2>();
            foreach (string name in GetLocalPrinter())
            {
                // Each printer starts its own lpoptions process, so the cost grows with the number
                // of printers.
                Dictionary<string, string> options = Options(name);
                // printer-make-and-model becomes the driver name and device-uri becomes the port;
                // a missing key gives an empty string.
                list.Add(new PRINTER_INFO_2
                {
                    pPrinterName = name,
                    pDriverName = options.TryGetValue("printer-make-and-model", out string driver) ? driver : string.Empty,
                    pPortName = options.TryGetValue("device-uri", out string port) ? port : string.Empty
                });
            }
            return list.ToArray();
        }

        // CUPS printer-state：3 空闲，4 打印中，5 已停止；printer-state-reasons 含 offline 为脱机
        public static string GetPrinterStatus(string name)
        {
            Dictionary<string, string> options = Options(name);
            options.TryGetValue("printer-state", out string state);
            // Offline is checked first, so an offline printer reports offline even when its state
            // is 3.
            if (options.TryGetValue("printer-state-reasons", out string reasons) && reasons.Contains("offline"))
            {
                return "脱机";
            }
            // A missing printer-state leaves state null, which falls through to the default case.
            switch (state)
            {
                case "3": return "就绪";
                case "4": return "正在打印";
                case "5": return "已暂停";
                default: return "未知";
            }
        }

        public static void ShowDocumentPropertiesDialog(PrintDocument doc)
        {
            // The dialog is bound to the document, so the choices made in it land in that
            // document's page settings.
            using (PageSetupDialog dialog = new PageSetupDialog { Document = doc })
            {
                dialog.ShowDialog();
            }
        }

        private static Dictionary<string, string> Options(string name)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                // Quoting the name keeps a printer name that contains spaces as a single argument.
                ProcessStartInfo info = new ProcessStartInfo("lpoptions", "-p \"" + name + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (Process p = Process.Start(info))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // Matches key=value pairs whose value is either single-quoted, so it may
                    // contain spaces, or runs to the next whitespace. For example, printer-state=3
                    // printer-info='Front desk' yields 3 and Front desk.
                    foreach (Match m in Regex.Matches(output, @"([\w-]+)=(?:'([^']*)'|(\S*))"))
                    {
                        // If a key appears twice, the later value replaces the earlier one.
                        result[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                    }
                }
            }
            catch
            {
            }
            // When lpoptions is missing or fails, the map comes back empty.
            return result;
        }
    }
}
