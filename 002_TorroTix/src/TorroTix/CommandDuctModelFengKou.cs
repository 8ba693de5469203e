/*
 * Revit command that delegates to CommonDuctModel and returns that command's result unchanged.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
#endregion

namespace TorroTix
{
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandDuctModelFengKou : IExternalCommand
    {
        /// <summary>
        /// Passed on to CommonDuctModel, whose constructor keeps only the run type.
        /// </summary>
        private static FormDuctSystem m_frm;

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Run type 2: after the licence check CommonDuctModel opens the dialog on its 风口 page.
            CommonDuctModel up = new CommonDuctModel(2, m_frm);
            // CommonDuctModel.Execute returns Succeeded on every path, including a failed licence
            // check.
            return up.Execute(commandData, ref message, elements);
        }
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
