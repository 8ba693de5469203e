/*
 * Two checks for commands, both routed through LicenseService.Verify: one checks the running Revit
 * version number and the other checks the logged-in user name. Each shows a task dialog on failure
 * only when showTip is true, and returns the result either way.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalreRenKM
{
    /// <summary>
    /// 许可：须经授权服务验证。本机没有授权服务，验证不通过
    /// </summary>
    public class License
    {
        /// <summary>
        /// 检查许可；showTip 为真时提示
        /// </summary>
        public bool checkLicense(ExternalCommandData commandData, bool showTip)
        {
            // The subject checked here is the running Revit version number, not a user.
            bool valid = LicenseService.Verify(commandData.Application.Application.VersionNumber);
            if (!valid && showTip)
            {
                TaskDialog.Show("许可", "许可验证失败");
            }
            return valid;
        }
    }

    /// <summary>
    /// 用户检查
    /// </summary>
    public static class UserExtension
    {
        /// <summary>
        /// 当前登录的用户；未登录时为 null
        /// </summary>
        public static string LoggedInUser { get; set; }

        /// <summary>
        /// 已登录的用户为有效用户；showTip 为真时提示登录
        /// </summary>
        public static bool IsValideUser(this ExternalCommandData commandData, bool showTip)
        {
            // A null user stops before Verify is called, so the service is asked only about a
            // logged-in name.
            bool valid = LoggedInUser != null && LicenseService.Verify(LoggedInUser);
            if (!valid && showTip)
            {
                TaskDialog.Show("用户", "请先登录");
            }
            return valid;
        }
    }

    /// <summary>
    /// 授权服务。本机没有授权服务：没有验证能通过
    /// </summary>
    internal static class LicenseService
    {
        internal static bool Verify(string subject)
        {
            return false;
        }
    }
}
