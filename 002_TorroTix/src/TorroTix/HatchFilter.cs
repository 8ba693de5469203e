/*
 * Revit selection filter that accepts elements whose type is in the Lines category and references
 * that point to a straight line inside a CAD import.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using RevitAddInUtility;

namespace TorroTix
{
    /// <summary>
    /// 自定义选择过滤器，用于选择线图元及CAD导入中的直线。
    /// </summary>
    public class HatchFilter : ISelectionFilter
    {
        Document m_doc;

        public HatchFilter()
        {
        }

        public bool AllowElement(Element element)
        {
            bool bRet = false;

            ElementId typeId = element.GetTypeId();//图元类型
            // The document is kept for AllowReference, which reads m_doc and so relies on
            // AllowElement having run first.
            m_doc = element.Document;

            if (typeId != null && typeId != ElementId.InvalidElementId)
            {
                Element type = m_doc.GetElement(typeId);

                //获取类型族类别，为OST_Lines表示为線
                Category familyCategory = type.Category;
                
                // The type's category is compared by reference with the document's Lines category
                // object.
                if (familyCategory == m_doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines))
                {
                    bRet = true;
                }
            }

            return bRet;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            ImportInstance cadImport = m_doc.GetElement(refer) as ImportInstance;//导入实例

            if (cadImport != null)
            {
                GeometryObject geoObj = cadImport.GetGeometryObjectFromReference(refer);
                return geoObj is Line;
            }

            return false;
        }
    }
}
