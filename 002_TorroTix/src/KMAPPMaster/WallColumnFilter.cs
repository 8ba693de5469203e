/*
 * Selection filter whose public way field decides which category it accepts; references are never
 * filtered.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace KMAPPMaster
{
    public class WallColumnFilter : ISelectionFilter
    {
        /// <summary>
        /// 0 accepts walls and 1 accepts structural columns. Any other value accepts nothing.
        /// </summary>
        public int way = 0;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            // Because && binds tighter than ||, the CanAnnotation test applies only in column
            // mode, and walls pass on category alone.
            if ((elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Walls && way == 0) || (way == 1 && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns) && elem.CanAnnotation())
                return true;
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
