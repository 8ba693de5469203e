using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    // ReSharper disable once InconsistentNaming
    public partial class CTFilter : ISelectionFilter
    {
    }
}
