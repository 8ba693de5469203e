/*
 * Adds a TaskDialog extension that shows the given text in a WinForms MessageBox, ignoring the
 * dialog.
 */
using Autodesk.Revit.UI;

namespace CalreRen
{
    public static class TaskDialogExtension
    {
        public static void ShowForm(this TaskDialog taskDialog, string content)
        {
            System.Windows.Forms.MessageBox.Show(content);
        }
    }
}
