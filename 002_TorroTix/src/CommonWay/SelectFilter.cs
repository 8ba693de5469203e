/*
 * Selection filter for picking host elements. AllowElement judges elements of the active document,
 * and AllowReference judges elements inside a link through linkDoc; both rely on IsHost, which
 * matches hostType to walls, floors or, for any other value, the structural columns category.
 * While linkDoc is set, link instances themselves pass, so a pick can continue into the link.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CommonWay
{
    public partial class SelectFilter : ISelectionFilter
    {
        /// <summary>
        /// 只允许选择所给宿主类型的图元（墙、楼板或结构柱）；链接模型时允许链接实例
        /// </summary>
        public bool AllowElement(Element elem)
        {
            if (linkDoc != null && elem is RevitLinkInstance)
            {
                return true;
            }
            return IsHost(elem);
        }

        /// <summary>
        /// 链接模型中的图元按同一规则判断
        /// </summary>
        public bool AllowReference(Reference reference, XYZ position)
        {
            if (linkDoc == null)
            {
                return false;
            }
            // GetElement may give null for an id it cannot find; IsHost then returns false in
            // every branch.
            return IsHost(linkDoc.GetElement(reference.LinkedElementId));
        }

        private bool IsHost(Element elem)
        {
            switch (hostType)
            {
                case HostType.Wall:
                    return elem is Wall;
                case HostType.Floor:
                    return elem is Floor;
                default:
                    // Any hostType other than Wall and Floor means structural columns; an element
                    // without a category is refused.
                    return elem?.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns;
            }
        }
    }
}
