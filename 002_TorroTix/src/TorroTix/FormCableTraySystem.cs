using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace TorroTix
{
    /// <summary>
    /// 电缆桥架建模：沿图层上的桥架线生成所选类型的桥架。
    /// </summary>
    public class FormCableTraySystem : FormCadModel
    {
        protected override IEnumerable<Element> GetTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(CableTrayType)).ToElements();
        }

        /// <summary>
        /// 桥架放在标高之上 height 处，沿线的两端点。
        /// </summary>
        protected override int CreateElements(List<Curve> curves, Element type, Level level, double height)
        {
            XYZ up = new XYZ(0, 0, level.Elevation + height);
            foreach (Curve curve in curves)
            {
                XYZ p0 = curve.GetEndPoint(0), p1 = curve.GetEndPoint(1);
                CableTray.Create(m_doc, type == null ? ElementId.InvalidElementId : type.Id, new XYZ(p0.X, p0.Y, up.Z), new XYZ(p1.X, p1.Y, up.Z), level.Id);
            }
            return curves.Count;
        }
    }

    /// <summary>
    /// 模态的电缆桥架窗体。
    /// </summary>
    public class frmCableTraySystem : FormCableTraySystem
    {
        public frmCableTraySystem()
        {
            Name = "frmCableTraySystem";
            Text = "电缆桥架";
        }

        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                m_doc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                RefreshLB();
            }
        }
    }
}
