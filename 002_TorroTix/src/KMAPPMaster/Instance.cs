using System;
using System.Security.Cryptography;
using System.Text;

namespace CalreRen
{
    /// <summary>
    /// 本机授权信息
    /// </summary>
    public static class Instance
    {
        /// <summary>
        /// 非通讯码：本机机器名与用户名的摘要，用于免费时段与试用查询
        /// </summary>
        public static string NonCommunicationCode
        {
            get
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// 加密狗模式：插入加密狗时为真
        /// </summary>
        public static bool DogMode = false;
    }
}
