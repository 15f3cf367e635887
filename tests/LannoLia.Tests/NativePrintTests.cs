using System;
using System.IO;
using System.Linq;
using DrawTools.ClassUI;
using Xunit;

namespace LannoLia.Tests
{
    // 免驱打印：RFID 内容经本机库（替身 stubs/wwGeneralDll 记录调用）送到打印机
    public class NativePrintTests
    {
        [Fact]
        public void WriteToRFID_SendsHexContentToPrinter()
        {
            string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            Environment.SetEnvironmentVariable("WW_LOG", log);
            try
            {
                NODriverPrint.WriteToRFID("ABC");
                NODriverPrint.WriteToRFID("");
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
