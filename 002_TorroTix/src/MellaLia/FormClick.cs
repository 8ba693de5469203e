/*
 * Declares an empty-bodied Revit class holding the UI application and UI document, marked for
 * manual transactions and regeneration.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace MellaLia
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class FormClick
    {
        private UIApplication uiApp;
        private UIDocument uidoc;
    }
}
