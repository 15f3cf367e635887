/*
 * Drives the label editor's print path in a WinForms session and checks what reaches the native
 * print library. PrintThroughMenu builds a one-text label bound to a DataTable column. It points
 * WW_* environment variables at a fresh temp folder and call log, and answers the modal
 * PrintDialogNew from an Application.Idle handler, because the menu handler does not return until
 * that dialog closes. The settings test uses the same idle-hook pattern to press buttons and
 * record the next modal form's title. Environment variables and Common fields are process-wide, so
 * every test restores them in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DrawTools;
using DrawTools.ClassUI;
using DrawTools.WinForms;
using Xunit;

namespace LannoLia.Tests
{
    // 免驱打印：经本机库（替身 stubs/wwGeneralDll 记录调用、留存位图）送到打印机的位图与 RFID 内容
    public class NativePrintTests
    {
        // the main window as the program builds it, without the start-up template chooser and the exit on closing
        internal class Shell : MainForm
        {
            /// <summary>
            /// Form.OnLoad is what raises Load, so with no base call no Load subscriber runs
            /// either.
            /// </summary>
            protected override void OnLoad(EventArgs e) { }
            protected override void OnFormClosing(FormClosingEventArgs e) { }
        }

        /// <summary>
        /// Runs a non-public MainForm instance method by name through reflection; an unknown name
        /// makes GetMethod return null and the Invoke call throw, and an exception inside the
        /// target arrives wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(MainForm form, string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        // 文件>打印 with the stand-in reporting type 1: PrintDialogNew is accepted with the given quantity and
        // NoDriverPrint hands each page's bitmap to brimeraLabePrint; gives the bitmaps the stand-in kept, by name
        private static SortedDictionary<string, string> PrintThroughMenu(DataTable data, int quantity)
        {
            // A new GUID name per call keeps runs apart; the folder is not created here, so
            // Directory.GetFiles below relies on printing having created it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("WW_OUTPUT_DIR", dir);
            Environment.SetEnvironmentVariable("WW_LOG", dir + ".log");
            Environment.SetEnvironmentVariable("WW_CONNECT_TYPE", "1");
            // Common is static state read by the form, so it is set before the form is built and
            // cleared in finally.
            Common.DataSource = data;
            Common.NumStart = 1;
            MainForm form = new Shell();
            try
            {
                form.Show();
                form.CommandNew();
                // The text is database-typed and bound to column name, so each record's page
                // should carry that row's value, which the distinct-count check below relies on.
                DrawText text = new DrawText(10, 10, 200, 40, "x", new System.Drawing.Font("DejaVu Sans", 20f), System.Drawing.Color.Black);
                text.GetTextType = DrawObject.TextType.database;
                text.ValueColumnList = new ArrayList { "name" };
                form.drawArea.TheLayers[0].Graphics.Add(text);
                // Declared before assignment so the handler can unsubscribe itself; it fires on
                // every idle tick, returns until PrintDialogNew is open, then sets the count and
                // presses OK exactly once.
                EventHandler accept = null;
                accept = delegate
                {
                    PrintDialogNew dlg = Application.OpenForms.OfType<PrintDialogNew>().FirstOrDefault();
                    if (dlg == null) return;
                    Application.Idle -= accept;
                    ((NumericUpDown)dlg.Controls.Find("numCount", true)[0]).Value = quantity;
                    ((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
                };
                Application.Idle += accept;
                // Idle keeps firing inside the dialog's modal loop, so this call returns only
                // after the handler has accepted the dialog and printing has run.
                Call(form, "打印ToolStripMenuItem_Click", null, EventArgs.Empty);
                // Keys drop the first five characters of each file name and values are Base64 of
                // the bytes, so equal bitmaps compare equal; the SortedDictionary orders keys for
                // the assertion.
                return new SortedDictionary<string, string>(Directory.GetFiles(dir).ToDictionary(
                    f => Path.GetFileName(f).Substring(5), f => Convert.ToBase64String(File.ReadAllBytes(f))));
            }
            finally
            {
                foreach (string v in new[] { "WW_CONNECT_TYPE", "WW_LOG", "WW_OUTPUT_DIR" }) Environment.SetEnvironmentVariable(v, null);
                Common.DataSource = null;
                Call(form, "clearTempBitmap");
                form.Dispose();
                // The folder is checked first because a failed print may never have created it.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
                File.Delete(dir + ".log");
            }
        }

        [Fact]
        public void DriverlessPrintSendsOneBitmapPerRecordWithItsValue()
        {
            DataTable data = new DataTable();
            data.Columns.Add("name");
            foreach (string v in new[] { "AAA111", "BBB222", "CCC333" }) data.Rows.Add(v);
            var bitmaps = PrintThroughMenu(data, 2);

            // Three rows give three files, one per record, and each name carries the quantity 2
            // passed in rather than the file being repeated.
            Assert.Equal(new[] { "1_2_0_0.bmp", "2_2_0_0.bmp", "3_2_0_0.bmp" }, bitmaps.Keys);
            // Three distinct Base64 values show that each bitmap differs, as each holds its own
            // row's text.
            Assert.Equal(3, bitmaps.Values.Distinct().Count());
        }

        // 文件>打印 with the stand-in reporting type 1 and no printer chosen yet: 设置(P) in PrintDialogNew opens the
        // settings of the printer shown in the list (Page Setup), not the message that no printer was found
        [Fact]
        public void PrintDialogSettingsOpenForTheListedPrinter()
        {
            // Only the connect type is set; this test configures no output folder or log.
            Environment.SetEnvironmentVariable("WW_CONNECT_TYPE", "1");
            string printer = Common.defaultPrinter;
            // An empty default printer is the case of no printer chosen yet; the old value is put
            // back in finally.
            Common.defaultPrinter = "";
            MainForm form = new Shell();
            string shown = null;
            try
            {
                form.Show();
                form.CommandNew();
                bool clicked = false;
                EventHandler step = null;
                step = delegate
                {
                    PrintDialogNew dlg = Application.OpenForms.OfType<PrintDialogNew>().FirstOrDefault();
                    if (dlg == null) return;
                    // A modal form other than the dialog can only be one opened from it; its title
                    // is kept and it is closed so control returns to the dialog.
                    Form other = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f != dlg);
                    if (other != null)
                    {
                        shown = other.Text;
                        other.Close();
                    }
                    else if (!clicked)
                    {
                        // PerformClick on the settings button blocks in that form's own modal
                        // loop, where this handler runs again on Idle, takes the branch above and
                        // closes it; only then does it unsubscribe and cancel, so the dialog
                        // closing does not re-enter it.
                        clicked = true;
                        ((Button)dlg.Controls.Find("btnAttribute", true)[0]).PerformClick();
                        Application.Idle -= step;
                        ((Button)dlg.Controls.Find("btnCancel", true)[0]).PerformClick();
                    }
                };
                Application.Idle += step;
                Call(form, "打印ToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Page Setup", shown);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WW_CONNECT_TYPE", null);
                Common.defaultPrinter = printer;
                form.Dispose();
            }
        }

        [Fact]
        public void WriteToRFID_SendsHexContentToPrinter()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            Environment.SetEnvironmentVariable("WW_LOG", log);
            try
            {
                // WriteToRFID is static and needs no form; with only WW_LOG set, the calls are
                // checked through the log alone.
                NODriverPrint.WriteToRFID("ABC");
                NODriverPrint.WriteToRFID("");
                // The empty string logs no setNfcContent call, so exactly one line, from "ABC", is
                // expected, with logged result 0.
                Assert.Equal(new[] { "setNfcContent(010441424300) = 0" },
                    File.ReadAllLines(log).Where(l => l.StartsWith("setNfcContent")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WW_LOG", null);
                File.Delete(log);
            }
        }
    }
}
