using System;
using System.Diagnostics;
using System.IO;

namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 数据访问日志：写到临时目录 BRIRODOR\DataAccess.log。
    /// </summary>
    public class ModelDataAccessHandler
    {
        public static ModelDataAccessHandler LogAccessHandler = new ModelDataAccessHandler();

        public string LogFile => Path.Combine(Path.GetTempPath(), "BRIRODOR", "DataAccess.log");

        public void WriteLog(string message, TraceEventType type)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + message + Environment.NewLine);
        }
    }
}
