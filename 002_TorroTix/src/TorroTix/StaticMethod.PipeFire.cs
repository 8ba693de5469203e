/*
 * Adds numeric parsing and status-text helpers for the pipe-support forms.
 */
using Autodesk.BRIRODOR.CalreRen.UI;

namespace BRIRODORRevitDAC
{
    public static partial class StaticMethod
    {
        /// <summary>
        /// text 是否为数值；是时 value 为其值。
        /// </summary>
        public static bool IsDouble(string text, out double value)
        {
            // Parses with the current culture, so decimal separators follow the system locale.
            return double.TryParse(text, out value);
        }

        /// <summary>
        /// 在进度窗体上显示 message。
        /// </summary>
        public static void ShowStatusMessage(StatusBarWinForm form, string message)
        {
            // The progress range passed is 0.
            form.SetStatusBarCaptionAndRange(message, 0);
        }
    }
}
