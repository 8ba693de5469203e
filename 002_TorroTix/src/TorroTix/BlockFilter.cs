/*
 * Limits interactive picking in Revit to imported CAD instances from a set of named imports.
 * AllowElement admits any element whose category, or that category's parent, is the import object
 * styles category, and it stores the element's document in m_doc. AllowReference reads m_doc, so
 * it depends on AllowElement having run first. AllowReference accepts a reference only when the
 * element's geometry holds a GeometryInstance and its category name equals one of five fixed
 * names.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
#endregion

namespace TorroTix
{
    public class BlockFilter : ISelectionFilter
    {
        /// <summary>
        /// Overwritten on each AllowElement call and read by AllowReference.
        /// </summary>
        private Document m_doc;
        public bool AllowElement(Element element)
        {
            this.m_doc = element.Document;
            bool flag = element.Category != null;
            bool result;
            if (flag)
            {
                // A category with a parent is judged by that parent, so both the import object
                // styles category and its direct subcategories match; deeper nesting is not
                // followed.
                ElementId categoryId = element.Category.Parent != null ? element.Category.Parent.Id : element.Category.Id;
                Category category = this.m_doc.Settings.Categories.get_Item(BuiltInCategory.OST_ImportObjectStyles);
                flag = (categoryId == category.Id);
                result = flag;
            }
            else
            {
                result = false;
            }
            return result;
        }
        public bool AllowReference(Reference refer, XYZ point)
        {
            ImportInstance importInstance = this.m_doc.GetElement(refer) as ImportInstance;
            // Takes the first GeometryInstance among the top-level geometry, or null when there is
            // none.
            GeometryObject geometryObject = importInstance.get_Geometry(new Options()).FirstOrDefault((GeometryObject o) => o is GeometryInstance);
            bool result;
            if (geometryObject is GeometryInstance)
            {
                string name = importInstance.Category.Name;
                List<string> list = new List<string>();
                list.Add("气体自动灭火装置平面图");
                list.Add("水喷雾灭火装置平面图");
                list.Add("细水雾灭火装置平面图");
                list.Add("消防系统图");
                list.Add("自动喷水喷淋灭火装置平面图");
                int count = list.Count;
                int num = 0;
                // Linear search with an exact, case-sensitive comparison; num stops at the index
                // of the match, or at count when there is none.
                while (num < count && list[num] != name)
                {
                    num++;
                }
                // For example, a name equal to the third entry stops num at 2, which is below 5,
                // so the reference is accepted.
                result = (num < count);
            }
            else
            {
                result = false;
            }
            return result;
        }
    }
}
