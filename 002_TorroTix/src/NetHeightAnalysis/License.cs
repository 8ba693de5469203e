using System;
using System.IO;
using System.Reflection;

namespace NetHeightAnalysis
{
    /// <summary>
    /// The licence of the clear-height tool: the file License.Brivetia beside Revit, issued for
    /// this device and user count, with an expiry date, and signed by the vendor. The vendor's key
    /// that proves a file genuine is not part of the project, so no file passes here.
    /// </summary>
    public class License
    {
        /// <summary>
        /// When true the licence is read from the licence file.
        /// </summary>
        public bool UseLicenseFile { get; set; }

        public static string LicenseFile
        {
            get { return System.Windows.Forms.Application.StartupPath + @"\License.Brivetia"; }
        }

        public bool Valid()
        {
            return Validate() == 5;
        }

        /// <summary>
        /// 授权文件不存在 0, 授权文件无效 1, 授权文件过期 2, 授权设备无效 3, 授权文件使用数量过多 4, 授权文件有效 5.
        /// </summary>
        public int Validate()
        {
            if (!UseLicenseFile || !File.Exists(LicenseFile))
            {
                return 0;
            }
            // The signature cannot be checked without the vendor's key, so the file is invalid.
            return 1;
        }
    }

    /// <summary>
    /// Starts the vendor's protection library for Revit's main window. The library is not part of
    /// the project, so starting it fails and the caller reports why.
    /// </summary>
    public class DllTool
    {
        public IntPtr UseWindow { get; set; }

        public void InitDll()
        {
            throw new DllNotFoundException("加密模块初始化失败：未找到授权组件。");
        }
    }

    /// <summary>
    /// Paths shared by the analysis tools.
    /// </summary>
    public static class GlobalStrings
    {
        /// <summary>
        /// The DB folder beside the add-in.
        /// </summary>
        public static string DBFADDPINT
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DB"); }
        }
    }

    /// <summary>
    /// How the command reports to the user: the caption and whether messages are shown.
    /// </summary>
    public class UIOptions
    {
        public string Message { get; set; }
        public bool ShowMessage { get; set; }
    }
}
