/*
 * Logs an exception to the trace listeners and appends it to EllaTor.log in the user's temp folder
 * as one entry, stamped to the second in local time.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace EllaTor
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 异常处理：记入临时目录下的 EllaTor.log
        /// </summary>
        public static void CatchAction(Exception e)
        {
            Trace.WriteLine(e);
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "EllaTor.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + e + Environment.NewLine);
        }
    }
}
