using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace FamilyPropertiesManagement
{
    /// <summary>
    /// 族相关属性: opens the family/type property grid on every loaded family, modeless; its edits
    /// reach the model through the form's TypeEditorEvent.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class FamilyPropertiesManagementCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            List<FamilySymbol> symbols = new FilteredElementCollector(uiDoc.Document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToList();
            FormFamilyPropertiesManagement form = new FormFamilyPropertiesManagement(uiDoc, symbols);
            form.mCallerWithinCommand = true;
            form.Show();
            return Result.Succeeded;
        }
    }
}
