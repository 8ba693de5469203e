/*
 * Restricts an interactive Revit pick to elements in the linked DWG category. Elements without a
 * category are rejected, and references are not filtered.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace TorroTix
{
    public class LinkedDwgFilter : ISelectionFilter
    {
        private Document m_doc;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowElement(Element element)
        {
            Category cate = element.Category;
            if (cate == null)
            {
                return false;
            }
            ElementId cateId = cate.Id;
            ElementId dwgTypeCateId = new ElementId(BuiltInCategory.OST_DWGLinks);
            // Category ids are compared against the built-in OST_DWGLinks id.
            if (cateId == dwgTypeCateId)
            {
                return true;
            }
            return false;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AllowReference(Reference refer, XYZ point)
        {
            // Every reference passes; only AllowElement filters.
            return true;
        }
    }
}
