using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace Model.RDB
{
    /// <summary>
    /// 产品密钥信息: what an installed product key says.
    /// </summary>
    public class ProductKeyInfo
    {
        public bool IsKm;
        public bool IsStudent;
        public bool IsGrandfathered;
        public DateTime Expires;
        public string DataSource;
        public List<string> Products = new List<string>();

        public bool HasProduct(string code)
        {
            return Products.Contains(code);
        }
    }

    /// <summary>
    /// 公共方法 of the MEP tools: product key, failure handling, rollback and usage log.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The installed product key; null when none is installed. Keys are installed by the
        /// vendor's setup, which is not on this machine.
        /// </summary>
        public static ProductKeyInfo GetProductKeyInfo()
        {
            return null;
        }

        /// <summary>Deletes warnings and rolls back on errors.</summary>
        public static IFailuresPreprocessor CreateFailurePreprocessor()
        {
            return new WarningSwallower();
        }

        /// <summary>Rolls a started transaction back; true when it was rolled back here.</summary>
        public static bool RollBack(Transaction transaction)
        {
            if (transaction == null || !transaction.HasStarted() || transaction.HasEnded()) return false;
            return transaction.RollBack() == TransactionStatus.RolledBack;
        }

        /// <summary>Records one use of a tool: app name, function and user, in the temp folder.</summary>
        public static void AddLog(Autodesk.Revit.ApplicationServices.Application application, string appName, string function)
        {
            try
            {
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "MepProjects.usage.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + appName + "\t" + function + "\t" + application.Username + Environment.NewLine);
            }
            catch { }
        }

        private class WarningSwallower : IFailuresPreprocessor
        {
            public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
            {
                foreach (FailureMessageAccessor message in new List<FailureMessageAccessor>(failuresAccessor.GetFailureMessages()))
                {
                    if (message.GetSeverity() == FailureSeverity.Warning)
                    {
                        failuresAccessor.DeleteWarning(message);
                    }
                    else
                    {
                        return FailureProcessingResult.ProceedWithRollBack;
                    }
                }
                return FailureProcessingResult.Continue;
            }
        }
    }
}
