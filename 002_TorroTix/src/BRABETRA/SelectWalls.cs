/*
 * Selection filter that admits only elements whose category name equals "墙", as used when walls
 * are picked for beams. Elements without a category are refused, and every reference passes.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace BRABETRA
{
    public class SelectWalls: ISelectionFilter
    {
        // 选择对象
        public bool AllowElement(Element elem)
        {
            if (null != elem.Category)
            {
                if (elem.Category.Name == "墙")
                {
                    return true;
                }
            }
            return false;
        }

        // 选择面
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
