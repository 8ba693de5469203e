/*
 * Checks for a license file for the running Revit. The path comes from the common application-data
 * folder and the application's version number, and ValidateLicense passes only when that file
 * exists and its bytes pass VerifySignature.
 */
using System;
using System.IO;
using Autodesk.Revit.ApplicationServices;

namespace BIM.Revit.UI
{
    /// <summary>
    /// 授权检查：本机须有为此 Revit 版本签发的授权文件，且其签名经供应商密钥验证通过。
    /// 此处既无签发的授权文件，也无供应商密钥，所以检查不通过。
    /// </summary>
    public class License
    {
        /// <summary>
        /// Only its version number is read, to name the license file.
        /// </summary>
        private readonly Application app;

        public License(Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// 授权文件：%ProgramData%\BIM\License\Revit{版本}.lic
        /// </summary>
        public string LicenseFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "BIM", "License", "Revit" + app.VersionNumber + ".lic");

        public bool ValidateLicense()
        {
            return File.Exists(LicenseFile) && VerifySignature(File.ReadAllBytes(LicenseFile));
        }

        /// <summary>
        /// 供应商的签名验证需要其公钥，第一版提交中没有，所以任何文件都不能通过。
        /// </summary>
        private static bool VerifySignature(byte[] license)
        {
            return false;
        }
    }
}
