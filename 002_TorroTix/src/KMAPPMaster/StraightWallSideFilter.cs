using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen.GEO;

namespace KMAPPMaster
{
    /// <summary>
    /// Accepts model lines that are bound and run along the X or Y axis, whether picked directly
    /// or through a link.
    /// </summary>
    public class StraightWallSideFilter : ISelectionFilter
    {
        public Document doc;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element elem)
        {
            if(elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Lines)
            {
                Curve curve = (elem as ModelLine)?.GeometryCurve;
                // A model line's curve is always a bound line; detail lines and model arcs share
                // the category and are refused.
                if (curve is Line && curve.IsBound)
                {
                    XYZ direction = (curve as Line).Direction;
                    // A unit direction with X or Y near ±1 lies along an axis. A diagonal such as
                    // (0.7071, 0.7071, 0) is refused.
                    if (direction.X.IsAlmostEqualTo(1) || direction.X.IsAlmostEqualTo(-1) || direction.Y.IsAlmostEqualTo(1) || direction.Y.IsAlmostEqualTo(-1))
                        return true;
                    return false;
                }
                return false;
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference reference, XYZ position)
        {
            // Turns the reference into a link reference through the picked RevitLinkInstance, then
            // applies the same line test as AllowElement. doc must be set first.
            Reference refer = reference.CreateLinkReference(doc.GetElement(reference) as RevitLinkInstance);
            Element elem = doc.GetElement(refer);
            if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Lines)
            {
                Curve curve = (elem as ModelLine)?.GeometryCurve;
                if (curve is Line && curve.IsBound)
                {
                    XYZ direction = (curve as Line).Direction;
                    if (direction.X.IsAlmostEqualTo(1) || direction.X.IsAlmostEqualTo(-1) || direction.Y.IsAlmostEqualTo(1) || direction.Y.IsAlmostEqualTo(-1))
                        return true;
                    return false;
                }
                return false;
            }
            return false;
        }
    }
}
