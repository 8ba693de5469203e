/*
 * Element-level picking filter that applies the same category tests as BlockFilter, with one pair
 * of fixed ids in family documents and another in projects, but without the parameter check.
 * AllowReference accepts every reference, so any part of an accepted element can be picked.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MellaLia
{
    public class LinkedDwgFilter : ISelectionFilter
    {
        private Document m_doc;
        public bool AllowElement(Element element)
        {
            m_doc = element.Document;
            ElementId lineId = element.GetTypeId();
            Element eleType = m_doc.GetElement(lineId);
            // 一定要判断如果是族文档，则只允许选择模型线
            if (m_doc.IsFamilyDocument)
            {
                if (eleType != null && (eleType.Category != null && eleType.Category.Id.IntegerValue == -30010 || element.Category.Id.IntegerValue == -20002))
                {
                    return true;
                }
            }
            else 
            {
                // 否则只允许选择CAD块
                if (eleType != null && (eleType.Category != null && eleType.Category.Id.IntegerValue == -30008 || element.Category.Id.IntegerValue == -2000501))
                {
                    return true;
                }
            }
            return false;
        }
        public bool AllowReference(Reference refer, XYZ point)
        {
            return true;
        }
    }
}
