/*
 * Makes grid lines from CAD layer curves through FormCadModel. GetTypes offers no types, and
 * CreateElements turns each straight line into one Grid, ignoring type, level and height.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 轴网建模（非模态）：图层上的每条直线生成一根轴线（类型与高度不用）。
    /// </summary>
    public class FormGrid : FormCadModel
    {
        public FormGrid(UIApplication uiapp)
        {
            Name = "暖通轴网";
            Text = "轴网建模";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            // An empty sequence leaves the type list with nothing to choose.
            return Enumerable.Empty<Element>();
        }

        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            int count = 0;
            // Arcs and other non-line curves are skipped, so the returned count covers only the
            // lines turned into grids.
            foreach (Line line in curves.OfType<Line>())
            {
                Grid.Create(m_doc, line);
                count++;
            }
            return count;
        }
    }
}
