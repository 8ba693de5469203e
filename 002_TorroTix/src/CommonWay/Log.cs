using System;
using System.IO;

namespace CommonWay
{
    /// <summary>
    /// 错误日志：写入临时目录下的 CommonWay.log
    /// </summary>
    internal static class Log
    {
        internal enum Severity
        {
            Error
        }

        internal static void Error(string message, string source, Severity severity)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "CommonWay.log"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{severity}] {source}: {message}{Environment.NewLine}");
        }
    }
}
