/*
 * Shows a FormResultTip as a modal dialog with a message, the UI document, a result type and a
 * ShowLife value, and returns its DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Autodesk.Revit.UI;
using CalreRen;
namespace CalreRen
{
    /// <summary>
    /// 结果显示对话框
    /// </summary>
    public class ResultDialog
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string msg, UIDocument uiDoc, ResultType rt = ResultType.Succeed, int ShowLife = 5000)
        {
            DialogResult result;
            try
            {
                FormResultTip frm = new FormResultTip(msg, uiDoc, rt, ShowLife);
                result = frm.ShowDialog();
            }
            catch (Exception)
            {
                result = DialogResult.None;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResultDialog()
        {
        }
    }
}
