/*
 * Restricts interactive picking in two stages. AllowElement first rejects an element whose
 * parameter with that exact name reads 1. It then accepts the element by fixed category ids, using
 * one pair in family documents and another in projects. AllowReference then accepts a
 * sub-reference only on an ImportInstance in a project, and only if its geometry instance's symbol
 * name is among the block names held by CADBlockFilterForm. AllowReference reuses the document
 * captured in AllowElement, so the element test must run first. CADBlockInfo pairs a layer name
 * with a block name and compares both.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaLia
{
    public class BlockFilter : ISelectionFilter
    {
        /// <summary>
        /// Overwritten on each AllowElement call from the element under test, then read by
        /// AllowReference.
        /// </summary>
        private Document m_doc;

        public bool AllowElement(Element element)
        {
            m_doc = element.Document;
            ElementId lineId = element.GetTypeId();
            Element eleType = m_doc.GetElement(lineId);
            // 不允许镜像
            try
            {
                foreach (Parameter item in element.GetOrderedParameters())
                {
                    if (item.Definition.Name == "镜像")
                    {
                        if (item.AsInteger() == 1)
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                // An exception while reading parameters accepts the element outright and skips the
                // category checks below.
                return true;
            }

            if (m_doc.IsFamilyDocument)
            {
                // 族环境中只允许模型线选择
                if (eleType != null && (eleType.Category != null && eleType.Category.Id.IntegerValue == -30010 || element.Category.Id.IntegerValue == -20002))
                {
                    // The && binds tighter than ||, so the test passes if the type exists and
                    // either its category has the first id or the element's own category has the
                    // second, even when the type has no category.
                    return true;
                }
            }
            else // 项目环境中只允许CAD导入块
            {
                if (eleType != null && (eleType.Category != null && eleType.Category.Id.IntegerValue == -30008 || element.Category.Id.IntegerValue == -2000501))
                {
                    return true;
                }
            }
            return false;
        }

        public bool AllowReference(Reference refer, XYZ point)
        {
            // 如果是在项目环境下
            if (!m_doc.IsFamilyDocument)
            {
                if (m_doc.GetElement(refer.ElementId) is ImportInstance importInstance)
                {
                    if (m_doc.GetElement(refer.ElementId).GetGeometryObjectFromReference(refer) is GeometryInstance geometryInstance)
                    {
                        // CAD块中的块定义名称
                        string cadBlockName = geometryInstance.Symbol.Name;
                        // The list is rebuilt from the form's cadBlockInfo on every reference
                        // test, so its contents at pick time decide the result. Symbol names must
                        // match exactly.
                        List <string> blockNames = CADBlockFilterForm.NewClass().cadBlockInfo.Select(x => x.m_BlockName).ToList();
                        return blockNames.Contains(cadBlockName);
                    }


                }
            }
            return false;
        }
    }
    public class InstanceParameter
    {
        public Parameter RevitPara { get; set; }

        public object ParaValue { get; set; }
    }
    public partial struct CADBlockInfo
    {
        public string m_LayerName;
        public string m_BlockName;

        /// <summary>
        /// Two infos are equal only when both block name and layer name are equal as strings.
        /// </summary>
        public static bool operator == (CADBlockInfo a,CADBlockInfo b)
        {
            return a.m_BlockName == b.m_BlockName && a.m_LayerName == b.m_LayerName;
        }
        public static bool operator != (CADBlockInfo a,CADBlockInfo b)
        {
            return !(a == b);
        }
    }
}
