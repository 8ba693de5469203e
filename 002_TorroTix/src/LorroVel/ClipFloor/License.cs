/*
 * Builds the licence file path under the current user's roaming application-data folder. When no
 * licence is accepted, a Revit task dialog shows the user that full path. Check_License tests only
 * whether the file exists before it answers.
 */
using System;
using System.IO;
using Autodesk.Revit.UI;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// 授权检查：授权文件放在 %AppData%\NorviRenAddin\ 下
    /// </summary>
    public class License
    {
        public static string LicensePath
        {
            get
            {
                // The path is rebuilt on every read, so it follows the current user's profile. The
                // folder is not created here.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\NorviRenAddin\\License.lic";
            }
        }

        /// <summary>
        /// 检查授权：没有授权文件时不通过；授权文件要由发行方的签名验证，这里没有验证它的手段，所以也不通过
        /// </summary>
        public bool Check_License()
        {
            if (!File.Exists(LicensePath))
            {
                return false;
            }
            return false;
        }
    }

    /// <summary>
    /// 获取授权
    /// </summary>
    public static class GetLicense
    {
        /// <summary>
        /// 提示没有有效授权，以及授权文件应放的位置
        /// </summary>
        public static void GetLi(Autodesk.Revit.ApplicationServices.Application app)
        {
            TaskDialog.Show("授权", "没有有效的授权，请联系发行方获取授权文件：" + License.LicensePath);
        }
    }
}
