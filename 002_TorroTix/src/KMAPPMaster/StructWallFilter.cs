/*
 * Selection filter that accepts walls unless their structural usage is NonBearing, and places no
 * limit on references.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Structure;

namespace KMAPPMaster
{
    public class StructWallFilter : ISelectionFilter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Walls)
            {
                Wall thiswall = elem as Wall;
                // Elements in the wall category that are not Wall objects are refused here.
                if (thiswall == null)
                    return false;
                // Every usage value other than NonBearing passes.
                if (thiswall.StructuralUsage == StructuralWallUsage.NonBearing)
                    return false;
                return true;
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            // Returning true leaves sub-element picks unfiltered.
            return true;
        }
    }
}
