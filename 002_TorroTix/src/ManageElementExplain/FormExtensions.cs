using System.Windows.Forms;

namespace ManageElementExplain
{
    internal static class FormExtensions
    {
        /// <summary>
        /// 固定窗口大小: the user can no longer resize or maximise the form.
        /// </summary>
        public static void FixFormSize(this Form form)
        {
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.MinimumSize = form.Size;
            form.MaximumSize = form.Size;
        }
    }
}
