using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using BRIRODOR.BaseImpl;

namespace BRIRODORRevit
{
    /// <summary>
    /// 授权工具：功能授权（功能编号 + 授权人）与专业版检查。
    /// 授权文件须为本功能签发，且其签名经供应商密钥验证通过；此处既无签发的授权文件，也无供应商密钥，所以检查不通过。
    /// </summary>
    public partial class DllTool
    {
        private static DllTool m_instance;

        public static DllTool GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new DllTool();
            }
            return m_instance;
        }

        /// <summary>
        /// 授权文件目录：%ProgramData%\BRIRODOR\License
        /// </summary>
        public string LicenseDir => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIRODOR", "License");

        /// <summary>
        /// 功能授权：授权文件 {功能编号}.lic 须签发给 userName。
        /// </summary>
        public bool CheckLicense(Document doc, string featureId, string userName)
        {
            string file = Path.Combine(LicenseDir, featureId + ".lic");
            return File.Exists(file) && VerifySignature(File.ReadAllBytes(file), featureId, userName);
        }

        /// <summary>
        /// 从 Dynamo 中运行时，Dynamo 的 Revit 程序集已载入。
        /// </summary>
        public bool IsDynamo()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "DynamoRevitDS");
        }

        /// <summary>
        /// 专业版：授权文件 Professional.lic 须含功能码 code（-1 为全部功能）。
        /// </summary>
        public bool IsProfessional(MessageSet mset, int code)
        {
            string file = Path.Combine(LicenseDir, "Professional.lic");
            if (File.Exists(file) && VerifySignature(File.ReadAllBytes(file), code.ToString(), Environment.UserName))
            {
                return true;
            }
            mset.Add("专业版未授权：" + code);
            return false;
        }

        /// <summary>
        /// 供应商的签名验证需要其公钥，第一版提交中没有，所以任何文件都不能通过。
        /// </summary>
        internal static bool VerifySignature(byte[] license, string featureId, string userName)
        {
            return false;
        }
    }
}
