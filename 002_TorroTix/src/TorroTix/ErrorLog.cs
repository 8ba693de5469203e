using System;
using System.IO;

namespace BRIRODOR.BaseImpl
{
    /// <summary>
    /// 错误日志：%TEMP%\BRIRODOR\ErrorLog.txt
    /// </summary>
    public static class ErrorLog
    {
        public static string LogFile => Path.Combine(Path.GetTempPath(), "BRIRODOR", "ErrorLog.txt");

        public static void Write(Exception ex)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + ex + Environment.NewLine);
        }
    }
}
