using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace SlopeSettings
{
    /// <summary>
    /// 管道坡度调整: opens the modeless slopeAjustment form on the active document.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class SlopeSettingsCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            slopeAjustment form = new slopeAjustment(commandData.Application.ActiveUIDocument);
            form.TopMost = true;
            form.Show();
            return Result.Succeeded;
        }
    }
}
