using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    // ReSharper disable once InconsistentNaming
    public partial class CTFilter1 : ISelectionFilter
    {
    }
}
