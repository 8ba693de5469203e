/*
 * Checks Revit licensing against signature files in the common application data folder.
 * IsActiveRevit reads one fixed file. Register reads a file named after the running Revit version.
 * Both pass the file bytes, "Revit" and the machine name to DllTool.VerifySignature.
 */
using System;
using System.IO;
using Autodesk.Revit.UI;
using BRIRODORRevit;

namespace BRIRODOR.BaseImpl
{
    /// <summary>
    /// Revit 版授权：激活（非试用）与本机注册。
    /// 激活文件与注册文件须经供应商密钥验证；此处都没有，所以未激活、注册不通过。
    /// </summary>
    public class License
    {
        private readonly UIApplication m_uiapp;

        public License(UIApplication uiapp)
        {
            m_uiapp = uiapp;
        }

        private static string LicenseDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIRODOR", "License");

        /// <summary>
        /// 激活文件：%ProgramData%\BRIRODOR\License\Revit.act
        /// </summary>
        public static bool IsActiveRevit()
        {
            string file = Path.Combine(LicenseDir, "Revit.act");
            // File.Exists is tested first, so a missing file returns false instead of letting
            // ReadAllBytes throw.
            return File.Exists(file) && DllTool.VerifySignature(File.ReadAllBytes(file), "Revit", Environment.MachineName);
        }

        /// <summary>
        /// 注册文件：%ProgramData%\BRIRODOR\License\Revit{版本}.reg，签发给本机。
        /// </summary>
        public bool Register(MessageSet mset)
        {
            // VersionNumber comes from the running Revit, so each Revit version needs its own .reg
            // file.
            string file = Path.Combine(LicenseDir, "Revit" + m_uiapp.Application.VersionNumber + ".reg");
            if (File.Exists(file) && DllTool.VerifySignature(File.ReadAllBytes(file), "Revit", Environment.MachineName))
            {
                return true;
            }
            // On failure the reason is left in mset for the caller to report.
            mset.Add("本机未注册");
            return false;
        }
    }
}
