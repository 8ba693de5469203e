using System;
using Autodesk.Revit.UI;
using Model.RDB;

namespace MepProjects.Constructors
{
    /// <summary>
    /// 产品代码: the product codes the licence checks are made for.
    /// </summary>
    public static class BuiltIn
    {
        /// <summary>The code of the MEP family-tag products.</summary>
        public static string get_FamilyTag()
        {
            return "FamilyTag";
        }

        /// <summary>The code of the named product, e.g. "B2R".</summary>
        public static string get_ProductCode(string name)
        {
            return name;
        }
    }

    /// <summary>
    /// 许可: what the installed product key allows for one product. With no key installed every
    /// check answers as for an unlicensed copy.
    /// </summary>
    public class License
    {
        private readonly string productCode;
        private readonly ProductKeyInfo keyInfo;

        public License(string productCode, ProductKeyInfo keyInfo)
        {
            this.productCode = productCode;
            this.keyInfo = keyInfo;
        }

        /// <summary>The key is a full (KM) licence for this product.</summary>
        public bool IsKmProduct()
        {
            return keyInfo != null && keyInfo.IsKm && keyInfo.HasProduct(productCode);
        }

        /// <summary>The promotional (trial) period is over, or there is no key at all.</summary>
        public bool IsPromotionalStop()
        {
            return keyInfo == null || keyInfo.Expires < DateTime.Now;
        }

        /// <summary>The key was moved to another data source (machine) since it was issued.</summary>
        public bool IsChangeDataSources()
        {
            if (keyInfo == null) throw new InvalidOperationException("No product key is installed.");
            return !string.Equals(keyInfo.DataSource, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The key was issued before the data-source rule and is exempt from it.</summary>
        public bool IsGrandfather()
        {
            return keyInfo != null && keyInfo.IsGrandfathered;
        }
    }

    /// <summary>
    /// 安全校验 for student keys.
    /// </summary>
    public class Security
    {
        private readonly ProductKeyInfo keyInfo;

        public Security(ProductKeyInfo keyInfo)
        {
            this.keyInfo = keyInfo;
        }

        /// <summary>
        /// A student key passes only on its own machine; anything else fails, with a message when
        /// showMessage is set. Result.Succeeded lets the command go on.
        /// </summary>
        public Result VerificationStudent1(bool showMessage, bool isStudentCheck)
        {
            bool pass = keyInfo != null && (!isStudentCheck || keyInfo.IsStudent)
                && string.Equals(keyInfo.DataSource, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            if (!pass && showMessage)
            {
                TaskDialog.Show("Tip", "The licence is not valid on this computer.");
            }
            return pass ? Result.Succeeded : Result.Failed;
        }
    }

    /// <summary>
    /// 日志
    /// </summary>
    public static class Log
    {
        /// <summary>Appends a dated line to the log file in the temp folder.</summary>
        public static void WriteLog(string text)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "MepProjects.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch { }
        }
    }
}
