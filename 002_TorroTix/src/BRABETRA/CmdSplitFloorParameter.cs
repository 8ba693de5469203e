using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace BRABETRA
{
    /// <summary>
    /// Opens SplitFloorParameterForm with the walls that FloorsManager collects; OK leaves the
    /// choices in Floor.SplitFloorParameters.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSplitFloorParameter : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FloorsManager floorsManager = new FloorsManager(ref commandData);
            SplitFloorParameterForm form = new SplitFloorParameterForm(floorsManager, ref commandData);
            return form.ShowDialog() == DialogResult.OK ? Result.Succeeded : Result.Cancelled;
        }
    }
}
