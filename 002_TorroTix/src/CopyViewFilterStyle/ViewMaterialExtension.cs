/*
 * Keeps material ids per view in a static in-memory dictionary, read and written through extension
 * methods; nothing is written to the document. Both directions copy the list, so callers can
 * change what they get or pass without affecting the stored entry, and a view that was never set
 * yields an empty list.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using View = Autodesk.Revit.DB.View;

namespace BRIRODOR.CalculationClass
{
    /// <summary>
    /// 视图的材质列表（批量删除界面按视图读取和设置的材质 Id）
    /// </summary>
    public static class ViewMaterialExtension
    {
        private static readonly Dictionary<View, List<ElementId>> viewMaterials = new Dictionary<View, List<ElementId>>();

        /// <summary>
        /// 获取视图的材质 Id
        /// </summary>
        public static ICollection<ElementId> GetMaterial(this View view)
        {
            List<ElementId> ids;
            return viewMaterials.TryGetValue(view, out ids) ? new List<ElementId>(ids) : new List<ElementId>();
        }

        /// <summary>
        /// 设置视图的材质 Id
        /// </summary>
        public static void SetMaterial(this View view, List<ElementId> ids)
        {
            viewMaterials[view] = new List<ElementId>(ids);
        }

        /// <summary>
        /// 由 Id 获取文档中的元素
        /// </summary>
        public static Element GetElement(this ElementId id, Document doc)
        {
            return doc.GetElement(id);
        }
    }
}
