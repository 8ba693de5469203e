using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace LorroFen.ClipWall.SelectionFilter
{
    /// <summary>
    /// 墙选择过滤器
    /// </summary>
    public class WallSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is Wall;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
