/*
 * Shows an exception in a Revit TaskDialog titled Warning. Write discards the dialog result and
 * passes no blnDebug, so the stack trace is always appended.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

#region

#endregion

public class BrirodorMessageShow
{
    public static void Write(Exception ex, string strMsg = "")
    {
        Show(ex, strMsg);
    }

    public static TaskDialogResult Show(Exception ex, string strMessage = "", bool blnDebug = true)
    {
        TaskDialogResult result = 0;
        var dialog = new TaskDialog("Warning");
        var strError = $"Something error,{ex.Message},plseace email support@contact.example";

        dialog.TitleAutoPrefix = false;
        dialog.AllowCancellation = false;
        if (blnDebug)
        {
            strError += $",Debugging info:{ex.StackTrace}";
        }

        // Any caller text is placed directly before the error text, with no separator.
        dialog.MainInstruction = strMessage + strError;

        result = dialog.Show();
        return result;
    }
}
