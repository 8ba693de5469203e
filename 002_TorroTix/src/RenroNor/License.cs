using System;
using System.IO;

namespace RenroNor
{
    /// <summary>
    /// The clear-height tool's licence: a licence file that the vendor issues, in %AppData%\NorviRenAddin\.
    /// </summary>
    public class License
    {
        public License()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\NorviRenAddin\\RenroNor.lic";
            if (!File.Exists(path))
            {
                brokenMessage = "没有找到授权文件：" + path;
                return;
            }
            // An issued licence is checked against the vendor's signature, which this build cannot verify.
            brokenMessage = "授权文件无法验证：" + path;
        }

        public bool IsValid { get; private set; }

        public string brokenMessage;
    }
}
