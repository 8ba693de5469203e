using System;
using System.IO;
using System.Linq;

namespace LorraVia
{
    /// <summary>
    /// 窗体控件值的保存与读取: one "key=value" line per control, in a file under the user's application data.
    /// </summary>
    internal static class HelpClass
    {
        /// <summary>
        /// 当前项目名: the key prefix of this add-in's stored values.
        /// </summary>
        public static string GetProject()
        {
            return typeof(HelpClass).Namespace;
        }

        private static string DataSysFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GetProject(), "DataSys.txt");

        /// <summary>
        /// 读取保存的值; null when the key was never stored.
        /// </summary>
        public static string ReadDataSysFile(string code)
        {
            if (!File.Exists(DataSysFile)) return null;
            string line = File.ReadAllLines(DataSysFile).FirstOrDefault(l => l.StartsWith(code + "="));
            return line?.Substring(code.Length + 1);
        }
    }
}
