/*
 * Part of a selection filter that carries a settable Revit link instance.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    // ReSharper disable once InconsistentNaming
    public partial class CTFilter2 : ISelectionFilter
    {
        public RevitLinkInstance LinkInstance { get; set; }
    }
}
