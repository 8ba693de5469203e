/*
 * Adapts the CAD modeling form for walls: it lists wall types and creates one wall per curve on
 * the chosen level.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 墙体建模：沿图层上的墙线生成所选类型的墙。
    /// </summary>
    public class frmWall : FormCadModel
    {
        public frmWall()
        {
            Name = "frmWall";
            Text = "墙体建模";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                m_doc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                RefreshLB();
            }
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(WallType)).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            foreach (Curve curve in curves)
            {
                // The arguments after height are base offset 0, not flipped and not structural;
                // height is in Revit internal units (feet).
                Wall.Create(m_doc, curve, type.Id, level.Id, height, 0, false, false);
            }
            // Returns the curve count, since each curve makes one wall.
            return curves.Count;
        }
    }
}
