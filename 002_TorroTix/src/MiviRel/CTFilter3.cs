/*
 * Part of a selection filter that exposes a public, writable Document field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    // ReSharper disable once InconsistentNaming
    public partial class CTFilter3 : ISelectionFilter
    {
        public Document linkDoc;
    }
}
