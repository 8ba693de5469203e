/*
 * Builds vertical pipes on riser symbols from a CAD layer, mirroring the duct form. Each curve's
 * centre comes from FormLiGuanDuct.RiserCenter. At each centre a pipe of the chosen PipeType rises
 * from the level's elevation by height, using the document's first piping system type.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 立管（水管）：在图层上每个立管符号的中心，从标高向上生成所选类型、高度的竖直管道。
    /// </summary>
    public class FormLiGuanPipe : FormCadModel
    {
        public FormLiGuanPipe(UIApplication uiapp)
        {
            Name = "立管";
            Text = "立管-水管";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(PipeType)).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            // The first PipingSystemType found is used for every pipe in this call.
            ElementId systemTypeId = new FilteredElementCollector(m_doc).OfClass(typeof(PipingSystemType)).FirstElementId();
            foreach (Curve curve in curves)
            {
                XYZ c = FormLiGuanDuct.RiserCenter(curve);
                // Same X and Y at both ends make the pipe vertical; a null type becomes
                // InvalidElementId.
                Pipe.Create(m_doc, systemTypeId, type == null ? ElementId.InvalidElementId : type.Id, level.Id,
                    new XYZ(c.X, c.Y, level.Elevation), new XYZ(c.X, c.Y, level.Elevation + height));
            }
            return curves.Count;
        }
    }
}
