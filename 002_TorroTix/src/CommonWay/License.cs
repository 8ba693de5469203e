using System;
using System.IO;

namespace CommonWay
{
    /// <summary>
    /// 预埋块模块的云授权：授权文本须经云授权 SDK（YunSDK）验证
    /// </summary>
    public class License
    {
        /// <summary>
        /// 授权文件所在目录
        /// </summary>
        internal static readonly string LicenseFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorviRen", "License");

        private readonly string[] mInfo;
        private string mEncrypted;

        public License(string user, string company, string phone, string mail, string machine, string version, string shop)
        {
            mInfo = new[] { user, company, phone, mail, machine, version, shop };
        }

        /// <summary>
        /// 用授权码加密本机授权信息；云授权 SDK 不在本机时没有密文
        /// </summary>
        public void YunSDKEncrypt(string key)
        {
            mEncrypted = YunSDK.Encrypt(key, string.Join("|", mInfo));
        }

        /// <summary>
        /// 读取授权文件 name.txt，并经云授权验证
        /// </summary>
        public static bool loadTxt(string name)
        {
            string path = Path.Combine(LicenseFolder, name + ".txt");
            if (!File.Exists(path))
            {
                return false;
            }
            return YunSDK.Verify(File.ReadAllText(path));
        }

        /// <summary>
        /// 仓库版授权：版本与店铺须经云授权验证
        /// </summary>
        public bool WareHoseLicenseLimit(string version, string shop)
        {
            return mEncrypted != null && YunSDK.Verify(mEncrypted + "|" + version + "|" + shop);
        }

        /// <summary>
        /// 限期授权：过期或未经云授权验证均失败，messages 为提示
        /// </summary>
        public bool LicenseLimit(string code, string product, string expiry, out bool res, out string messages)
        {
            res = false;
            if (DateTime.Now > DateTime.Parse(expiry))
            {
                messages = product + " 授权已于 " + expiry + " 到期";
                return false;
            }
            if (mEncrypted == null || !YunSDK.Verify(mEncrypted + "|" + code + "|" + product))
            {
                messages = product + " 授权验证失败";
                return false;
            }
            res = true;
            messages = "";
            return true;
        }
    }

    /// <summary>
    /// 超级管理员授权文件
    /// </summary>
    public class LicenseSuperAdmin
    {
        public static bool loadTxt(string name)
        {
            return License.loadTxt("SuperAdmin_" + name);
        }
    }

    /// <summary>
    /// 管理员授权：1 为已授权，0 为未授权
    /// </summary>
    public class SuperManger
    {
        public static int loadTxt(string name)
        {
            return License.loadTxt("SuperManger" + name) ? 1 : 0;
        }
    }

    /// <summary>
    /// 云授权 SDK 的入口。SDK 不在本机：没有密文，也没有授权文本能通过验证
    /// </summary>
    internal static class YunSDK
    {
        internal static string Encrypt(string key, string text)
        {
            return null;
        }

        internal static bool Verify(string licenseText)
        {
            return false;
        }
    }
}
