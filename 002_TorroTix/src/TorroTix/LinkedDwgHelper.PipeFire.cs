/*
 * Lets a DWG import helper hide or show the drawing's layers in the active view.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    public partial class LinkedDwgHelper
    {
        /// <summary>
        /// 文档 doc 中的图纸导入实例 linkedDwginst。
        /// </summary>
        public LinkedDwgHelper(Document doc, ImportInstance linkedDwginst)
            : this(linkedDwginst)
        {
            // The chained constructor takes the import instance; this overload adds the document
            // used by Doc and by the transaction.
            m_doc = doc;
        }

        public Document Doc => m_doc;
        public ImportInstance DwgInstance => m_linkedDwginst;

        /// <summary>
        /// 在当前视图中隐藏（bHide 为 true）或显示图纸的全部图层。
        /// </summary>
        public void DrawImpotInstance(bool bHide)
        {
            DirectShapeGeometryUtil util = DirectShapeGeometryUtil.CreateNew(m_linkedDwginst, null);
            // Each curve's graphics style yields its layer subcategory; Distinct keeps a layer
            // that has many curves from being set more than once.
            List<ElementId> layerIds = util.GetIncludedCurve()
                .Select(l => (m_doc.GetElement(l.GraphicsStyleId) as GraphicsStyle).GraphicsStyleCategory.Id)
                .Distinct().ToList();
            // SetCategoryHidden changes the view, so Revit requires an open transaction; all
            // layers change in one undo step.
            using (Transaction trans = new Transaction(m_doc, bHide ? "隐藏图层" : "显示图层"))
            {
                trans.Start();
                foreach (ElementId id in layerIds)
                {
                    m_doc.ActiveView.SetCategoryHidden(id, bHide);
                }
                trans.Commit();
            }
        }
    }
}
