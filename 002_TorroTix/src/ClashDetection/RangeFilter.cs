/*
 * Restricts interactive Revit picking so that only CurveElement instances can be chosen as
 * elements, while AllowReference accepts every reference and point it is asked about.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace ClashDetection
{
    public class RangeFilter: ISelectionFilter
    {
        /// <summary>
        /// 选线的时候排除others
        /// </summary>
        public bool AllowElement(Element elem)
        {
            bool result = false;
            if (elem is CurveElement)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 选点的时候排除others
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
