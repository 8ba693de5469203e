/*
 * Limits interactive picking to curve geometry. AllowElement accepts an element by fixed category
 * ids, one pair for family documents and another for projects. AllowReference then narrows the
 * pick to line geometry on curve elements, plus arc geometry on any element when arcs are allowed.
 * The document recorded by AllowElement is reused by AllowReference, so the element must be tested
 * before its references.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.ComponentModel;
using System.Data.Common;
using DataTable = System.Data.DataTable;
using WinForm = System.Windows.Forms;
using Autodesk.Revit.Attributes;
using System.ComponentModel.Design;

namespace MellaLia
{
    /// <summary>
    /// 选择曲线类型
    /// </summary>
    public class CurveFilter:ISelectionFilter
    {
        private Document m_doc;

        private bool m_AllowSelectArc;
        
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="AllowSelectArc"></param>
        public CurveFilter(bool AllowSelectArc=true)
        {
            // Passing false leaves only straight lines selectable in AllowReference. The default
            // of true also admits arcs.
            m_AllowSelectArc = AllowSelectArc;
        }
        
        /// <summary>
        /// 允许元素
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool AllowElement(Element element)
        {
            m_doc = element.Document;
            ElementId lineId = element.GetTypeId();
            Element eleType = m_doc.GetElement(lineId);
            // 在族环境中允许选择模型线
            if (m_doc.IsFamilyDocument)
            {
                // As in the other filters, the type must exist. Then either the type's category or
                // the element's own category must match its fixed id.
                if (eleType != null && (eleType.Category != null && eleType.Category.Id.IntegerValue == -30010 || element.Category.Id.IntegerValue == -20002))
                {
                    return true;
                }
            }
            else
            {
                // 在项目环境中只允许选择模型线
                if (eleType != null&& (eleType.Category != null && eleType.Category.Id.IntegerValue == -30001 || element.Category.Id.IntegerValue == -2000501))
                {
                    
                    return true;
                }
            }


            return false;
        }
        /// <summary>
        /// 允许曲线对象
        /// </summary>
        /// <param name="refer"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool AllowReference(Reference refer, XYZ point)
        {
            if (m_doc.GetElement(refer.ElementId) is CurveElement)
            {
                if (m_doc.GetElement(refer.ElementId).GetGeometryObjectFromReference(refer) is Line)
                {
                    return true;
                }
            }
            // Arcs are tested whether or not the element is a CurveElement, so an arc from other
            // geometry also passes while m_AllowSelectArc is true.
            if (m_doc.GetElement(refer.ElementId).GetGeometryObjectFromReference(refer) is Arc)
            {
                if (m_AllowSelectArc)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
