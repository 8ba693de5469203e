using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Asks for the range and options in FrmSpotDimension, then places the spot elevations.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdAutoSpotDimension : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            IntermediateData data = new IntermediateData();
            using (FrmSpotDimension form = new FrmSpotDimension(uiapp, data))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
            }
            int count = new AutoSpotDimension(uiapp.ActiveUIDocument).Execute(data);
            if (count < 0)
            {
                message = "未找到高程点类型: " + GlobalParam.SpotDimensionTypeName;
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
