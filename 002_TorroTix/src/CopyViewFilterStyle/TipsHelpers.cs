/*
 * Shows the given text in a modal message box titled 提示.
 */
using System.Windows.Forms;

namespace CopyViewFilterStyle
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public static class TipsHelpers
    {
        public static void ShowTextInfo(string text)
        {
            MessageBox.Show(text, "提示");
        }
    }
}
