/*
 * Provides one static log writer that appends timestamped, tab-separated lines to DataAccess.log
 * under the temp folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 数据访问的处理对象：日志。
    /// </summary>
    public static class ModelDataAccessHandler
    {
        public static LogHandler LogAccessHandler { get; } = new LogHandler();

        /// <summary>
        /// 日志写到临时目录下的 BRIRODOR\DataAccess.log，每行一条：时间、级别、消息。
        /// </summary>
        public class LogHandler
        {
            public string LogFile => Path.Combine(Path.GetTempPath(), "BRIRODOR", "DataAccess.log");

            public void WriteLog(string message)
            {
                // Single-argument calls are logged at Information level.
                WriteLog(message, TraceEventType.Information);
            }

            public void WriteLog(string message, TraceEventType eventType)
            {
                // Creates the folder on first use; an existing folder is left as it is.
                Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                File.AppendAllText(LogFile, string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), eventType.ToString(), message) + Environment.NewLine);
            }
        }
    }
}
