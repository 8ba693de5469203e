/*
 * Adapts the CAD modeling form for doors and windows, listing door types and then window types.
 * For each curve it looks for a host wall at the curve's midpoint, among the walls present when
 * the call starts, and places the chosen type there.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    /// <summary>
    /// 门窗建模：图层上的每条门窗线，在其中点处放置所选的门或窗，宿主为中点所在的墙；不在墙上的线跳过。
    /// </summary>
    public class frmWinDor : FormCadModel
    {
        public frmWinDor()
        {
            Name = "frmWinDor";
            Text = "门窗建模";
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
            List<Element> types = new List<Element>();
            types.AddRange(new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Doors).ToElements());
            types.AddRange(new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Windows).ToElements());
            return types;
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            List<Wall> walls = new FilteredElementCollector(m_doc).OfClass(typeof(Wall)).Cast<Wall>().ToList();
            int count = 0;
            foreach (Curve curve in curves)
            {
                // Evaluate with normalized parameter 0.5 gives the curve's midpoint.
                XYZ mid = curve.Evaluate(0.5, true);
                // A wall hosts when its location line lies within half the wall width of the
                // midpoint, plus 1e-6: a 0.8 ft wall hosts points up to 0.4 ft off its line. When
                // several walls match, the first collected wins.
                Wall host = walls.FirstOrDefault(w => w.Location is LocationCurve lc && lc.Curve.Distance(mid) <= w.Width / 2 + 1e-6);
                if (host == null)
                {
                    continue;
                }
                m_doc.Create.NewFamilyInstance(mid, (FamilySymbol)type, host, level, StructuralType.NonStructural);
                count++;
            }
            // Counts only placed instances; curves without a host wall are not included.
            return count;
        }
    }
}
