/*
 * Selection filters for floors, each testing the element's category against the floors category.
 * The first allows floor elements but no references, the second only one given floor with any
 * reference, and the third any floor and any reference its document can resolve.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

namespace LorroVel.ClipFloor.SelectionFilter
{
    /// <summary>
    /// 楼板选择过滤器
    /// </summary>
    public class FloorSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            // An element without a category has a null Category, and this line throws for it.
            return elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Floors;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            // Returning false blocks reference picks such as faces and edges, so only whole floors
            // can be picked.
            return false;
        }
    }


    /// <summary>
    /// 指定的楼板ID
    /// </summary>
    public class OnGivenFloorSelectionFilter : ISelectionFilter
    {
        private Document mydoc;
        private Floor floor;
        public OnGivenFloorSelectionFilter(Floor f)
        {
            floor = f;
        }
        public bool AllowElement(Element elem)
        {
            return elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Floors && elem.Id == floor.Id;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
    /// <summary>
    /// 楼板过滤器
    /// </summary>
    public class OnFloorSelectionFilter : ISelectionFilter
    {
        private Document mydoc;
        public OnFloorSelectionFilter(Document doc)
        {
            mydoc = doc;
        }
        public bool AllowElement(Element elem)
        {
            return elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Floors;
        }
        public bool AllowReference(Reference reference, XYZ position)
        {
            // A reference passes when the stored document resolves it to an element.
            return mydoc.GetElement(reference) != null;
        }
    }
}
