using System;
using System.IO;

namespace BRABETRA
{
    /// <summary>
    /// The add-in's log: one time-stamped line per entry in BRIRODORRevit.log in the temp folder.
    /// </summary>
    public static class BRIRODORRevitLog
    {
        public static string LogPath = Path.Combine(Path.GetTempPath(), "BRIRODORRevit.log");

        public static void WriteToLog(string message)
        {
            File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
