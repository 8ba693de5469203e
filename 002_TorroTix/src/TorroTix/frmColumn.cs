/*
 * Adapts the CAD modeling form for columns. It lists structural column types and groups the passed
 * curves into outlines by shared endpoints. One column goes at the center of each outline's
 * bounding box, so the count returned is outlines, not curves.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// 柱建模：图层上相连的线围成一个柱的轮廓，在轮廓的中心生成所选类型的柱。
    /// </summary>
    public class frmColumn : FormCadModel
    {
        public frmColumn()
        {
            Name = "frmColumn";
            Text = "柱建模";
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
            return new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralColumns).ToElements();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            List<XYZ> centers = GetOutlineCenters(curves);
            foreach (XYZ center in centers)
            {
                m_doc.Create.NewFamilyInstance(center, (FamilySymbol)type, level, StructuralType.Column);
            }
            return centers.Count;
        }

        /// <summary>
        /// 把首尾相接的线分成轮廓，返回每个轮廓外包框的中心。
        /// </summary>
        public static List<XYZ> GetOutlineCenters(List<Curve> curves)
        {
            List<List<Curve>> outlines = new List<List<Curve>>();
            foreach (Curve curve in curves)
            {
                // Each new curve gathers every outline it touches and merges them into one, so a
                // curve bridging two groups unites them. The final groups are the connected sets
                // of curves, whatever the input order.
                List<List<Curve>> touched = outlines.Where(o => o.Any(c => Touches(c, curve))).ToList();
                List<Curve> outline = new List<Curve> { curve };
                foreach (List<Curve> other in touched)
                {
                    outline.AddRange(other);
                    outlines.Remove(other);
                }
                outlines.Add(outline);
            }
            List<XYZ> centers = new List<XYZ>();
            foreach (List<Curve> outline in outlines)
            {
                List<XYZ> pts = outline.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
                // Center of the bounding box of all endpoints: a rectangle with corners (0,0),
                // (2,0), (2,4) and (0,4) gives (1,2).
                centers.Add(new XYZ((pts.Min(p => p.X) + pts.Max(p => p.X)) / 2, (pts.Min(p => p.Y) + pts.Max(p => p.Y)) / 2, (pts.Min(p => p.Z) + pts.Max(p => p.Z)) / 2));
            }
            return centers;
        }

        /// <summary>
        /// Two curves touch only when an endpoint of one lies within Revit's tolerance of an
        /// endpoint of the other; a T-junction at a midpoint does not count.
        /// </summary>
        private static bool Touches(Curve a, Curve b)
        {
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (a.GetEndPoint(i).IsAlmostEqualTo(b.GetEndPoint(j)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
