/*
 * Draws wires along CAD layer curves through FormCadModel. GetTypes lists wire types.
 * CreateElements creates one arc-style wire per curve in the active view, using the chosen type.
 * Each wire is built only from the curve's two endpoints.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace TorroTix
{
    /// <summary>
    /// 电力桥架、线管综合解决方案（非模态）：沿图层上的线在当前视图中生成所选类型的导线（弧形布线）。
    /// </summary>
    public class FormWire : FormCadModel
    {
        public FormWire(UIApplication uiapp)
        {
            Name = "电力桥架、线管综合解决方案.";
            Text = "电力桥架、线管";
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            RefreshLB();
        }

        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(WireType)).ToElements();
        }

        /// <summary>
        /// 导线画在当前视图中，经过线的两端点，不接设备。
        /// </summary>
        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            foreach (Curve curve in curves)
            {
                // Only the endpoints are kept, so a curved source line is replaced by a wire
                // between its ends.
                List<XYZ> vertices = new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) };
                // The wire goes into the active view, whatever level was chosen; WiringType.Arc
                // sets how Revit draws it between the vertices.
                Wire.Create(m_doc, type.Id, m_doc.ActiveView.Id, WiringType.Arc, vertices, null, null);
            }
            // One wire per curve, so the count equals the number of curves.
            return curves.Count;
        }
    }
}
