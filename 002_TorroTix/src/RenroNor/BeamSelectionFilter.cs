/*
 * Limits interactive selection to elements whose category is structural framing; every reference
 * is accepted, so the category test alone decides.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace RenroNor
{
    public class BeamSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
