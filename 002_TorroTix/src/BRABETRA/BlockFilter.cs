/*
 * Selection filter that passes any element not in a group, and a grouped element only when its
 * group element's runtime type name is "BlockProperty". Every reference passes. The group is
 * looked up through the private m_doc document field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace BRABETRA
{
    public class BlockFilter : ISelectionFilter
    {
        public BlockFilter()
        {
        }
        //选择对象
        public bool AllowElement(Element element)
        {
            bool flag;
            ElementId group = element.GroupId;
            if (group.IntegerValue == -1)
            {
                return true;
            }
            else
            {
                Element element1 = m_doc.GetElement(group);
                flag = element1.GetType().Name == "BlockProperty";
            }
            
            return flag;
        }
        //选择面
        public bool AllowReference(Reference refer, XYZ point)
        {
            return true;
        }
        //定义一个变量传入doc文档用来传递doc
        private Document m_doc;
    }
}
