/*
 * Exercises the TemplateService client, its version check and the TempletDownLoad window against a
 * local service process started for each test on the port of the client's default Url, serving a
 * temp folder. The constructor builds two category folders holding template files and one other
 * file plus version.txt, starts the process under mono and waits for its first output line;
 * Dispose kills it and deletes the folder. Common.HaveNewVersion is static and is reset before
 * each check. The window test pumps WinForms messages with a timeout while lists load and the
 * download is saved.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DrawTools;
using DrawTools.cn.com.brimera.www;
using Xunit;

namespace LannoLia.Tests
{
    // 模板服务：客户端、启动时版本检查、模板更新窗口，对着 stubs/TemplateService（端口取本项目 App.config 的地址）
    public class WebServiceTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "tplsvc_" + Guid.NewGuid().ToString("N"));
        private readonly Process stub;

        public WebServiceTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "B物流"));
            // B is created before A, yet the window test expects index 0 to hold A食品's files, so
            // the listing is expected in sorted order.
            Directory.CreateDirectory(Path.Combine(root, "A食品"));
            File.WriteAllText(Path.Combine(root, "A食品", "标签a.ctm"), "A");
            File.WriteAllText(Path.Combine(root, "A食品", "b.ctl"), "B");
            // readme.txt is not a template, so A食品 is expected to list only two items.
            File.WriteAllText(Path.Combine(root, "A食品", "readme.txt"), "x");
            File.WriteAllText(Path.Combine(root, "version.txt"), "1.0");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TemplateService.exe");
            // Taking the port from the client's default Url lets clients reach this process
            // without changing their address.
            int port = new Uri(new TemplateService().Url).Port;
            stub = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{root}\" {port}") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the process writes its first line, used as the ready signal; later
            // output is not read.
            stub.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // WaitForExit after Kill lets the process release the folder before it is deleted.
            stub.Kill();
            stub.WaitForExit();
            Directory.Delete(root, true);
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(0, 0)]
        [InlineData(null, 0)]
        public void CheckNewVersion_OnlyAHigherServiceVersionCounts(int? majorAhead, int expected)
        {
            Version own = typeof(TemplateService).Assembly.GetName().Version;
            TemplateService ws = new TemplateService();
            if (majorAhead == null)
            {
                // Port 1 on loopback has nothing listening, so the check fails and is expected to
                // store 0.
                ws.Url = "http://127.0.0.1:1/TemplateService.asmx";
            }
            else
            {
                // version.txt gets this assembly's version with Major raised by majorAhead: one
                // ahead yields 1, equal yields 0.
                File.WriteAllText(Path.Combine(root, "version.txt"), new Version(own.Major + majorAhead.Value, own.Minor, own.Build, own.Revision).ToString());
            }
            // -1 is set first so the assertion proves CheckNewVersion wrote a value.
            Common.HaveNewVersion = -1;
            ws.CheckNewVersion();
            Assert.Equal(expected, Common.HaveNewVersion);
        }

        [Fact]
        public void TempletDownLoad_SavesCheckedTemplateIntoTemplates()
        {
            string templates = Path.Combine(Application.StartupPath, "Templates"), saved = Path.Combine(templates, "A食品", "标签a.ctm");
            bool existed = Directory.Exists(templates);
            SynchronizationContext old = SynchronizationContext.Current;
            // The context lets asynchronous completions post back to this thread, where Pump runs
            // them; the old context is restored in finally.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (TempletDownLoad form = new TempletDownLoad())
                {
                    form.Show();
                    // CheckedListBox derives from ListBox, so it is excluded to find the category
                    // list.
                    ListBox dirs = form.Controls.OfType<ListBox>().First(c => !(c is CheckedListBox));
                    CheckedListBox templets = form.Controls.OfType<CheckedListBox>().First();
                    Pump(() => dirs.Items.Count == 2);
                    dirs.SelectedIndex = 0;
                    Pump(() => templets.Items.Count == 2);
                    templets.SetItemChecked(1, true);
                    form.Controls.OfType<Button>().First(b => b.Text == "下载").PerformClick();
                    Pump(() => File.Exists(saved));
                    Assert.Equal("A", File.ReadAllText(saved));
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
                if (Directory.Exists(Path.GetDirectoryName(saved)))
                {
                    // If Templates existed before, only the category folder is removed; otherwise
                    // the whole Templates folder this test created goes.
                    Directory.Delete(existed ? Path.GetDirectoryName(saved) : templates, true);
                }
            }
        }

        private static void Pump(Func<bool> done)
        {
            // Polls every 20 ms for up to 10 seconds; on timeout it returns quietly and the
            // following assertion fails instead.
            for (Stopwatch sw = Stopwatch.StartNew(); !done() && sw.ElapsedMilliseconds < 10000; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
        }
    }
}
