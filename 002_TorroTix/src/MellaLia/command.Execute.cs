using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MellaLia
{
    public partial class command
    {
        /// <summary>
        /// Opens the winder-stair options for the level of the active view.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Level viewLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            WinderOptions options = new WinderOptions(commandData, message, elements, viewLevel);
            options.Show();
            return Result.Succeeded;
        }
    }
}
