/*
 * Chooses which CAD import instance the attachment form works on and reads the blocks it contains.
 * RefreshLB falls back to the document's only import instance when none has been chosen.
 * GetFujianSelect lets the user pick an instance, records it in m_dwgInst, and collects the blocks
 * on every layer through LinkedDwgHelper and CadLayerPick. It returns null rather than an empty
 * list when nothing usable is found.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using MellaLia;

namespace TorroTix
{
    public partial class FormPipeFujian
    {
        /// <summary>
        /// 关闭后是否再显示导出方案的提示。
        /// </summary>
        public bool ShowExportPlanMessage { get; set; }

        /// <summary>
        /// 关闭后是否导出方案。
        /// </summary>
        public bool ExportPlan { get; set; }

        /// <summary>
        /// 文档中只有一个图纸时，没选图纸就用它。
        /// </summary>
        public void RefreshLB()
        {
            List<ImportInstance> dwgs = new FilteredElementCollector(m_doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().ToList();
            // The fallback applies only when nothing is chosen yet and exactly one ImportInstance
            // exists; with two or more, m_dwgInst stays null.
            if (m_dwgInst == null && dwgs.Count == 1)
            {
                m_dwgInst = dwgs[0];
            }
        }

        /// <summary>
        /// 拾取 CAD 图纸，读出其各图层上的块（图层、图纸 Id、块名），拾取的图纸记为 m_dwgInst。
        /// 取消拾取、拾到的不是图纸或图纸中没有块时为 null。
        /// </summary>
        public List<CADBlockInfo> GetFujianSelect(UIApplication uiapp)
        {
            Document doc = uiapp.ActiveUIDocument.Document;
            Reference pRef;
            try
            {
                // Pressing Esc raises OperationCanceledException, which is turned into a null
                // result below.
                pRef = uiapp.ActiveUIDocument.Selection.PickObject(ObjectType.Element, "请选择CAD图纸中的附件块");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            // A picked element that is not an ImportInstance returns null and leaves m_dwgInst
            // unchanged.
            ImportInstance dwgInst = doc.GetElement(pRef) as ImportInstance;
            if (dwgInst == null)
            {
                return null;
            }
            // Recorded before the blocks are read, so the picked drawing stays chosen even when it
            // holds no blocks.
            m_dwgInst = dwgInst;

            // Layer names come from the drawing, and each layer's blocks are gathered into one
            // flat list.
            List<CADBlockInfo> blockList = new LinkedDwgHelper(doc, dwgInst).GetLayerNames().SelectMany(layer => CadLayerPick.LayerBlocks(doc, dwgInst, layer)).ToList();
            // An empty list becomes null, so callers check only for null.
            return blockList.Count > 0 ? blockList : null;
        }
    }
}
