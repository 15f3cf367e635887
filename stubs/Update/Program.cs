// Stand-in for the maker's updater Update.exe: only records that it was started, in Update.log beside itself.
using System;
using System.IO;

namespace Update
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.log");
            File.AppendAllText(log, ("started " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + string.Join(" ", args)).TrimEnd() + Environment.NewLine);
            return 0;
        }
    }
}
