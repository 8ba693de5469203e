/*
 * Selection filter accepting family instances whose structural material is Concrete and that also
 * pass CanAnnotation, whatever their category.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace KMAPPMaster
{
    public class columnFilter : ISelectionFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            // The pattern match rules out non-family elements first, and && short-circuits, so
            // CanAnnotation runs only on concrete instances.
            if (elem is FamilyInstance fi && fi.StructuralMaterialType == StructuralMaterialType.Concrete && elem.CanAnnotation())
                return true;
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            // no filter for reference
            return true;
        }
    }
}
