using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 读取图纸导入实例中的直线（模型坐标）及其所在的 CAD 图层。
    /// </summary>
    public class DirectShapeGeometryUtil
    {
        private ImportInstance m_inst;
        private Transform m_transform;
        private Dictionary<Line, ElementId> m_layerIds = new Dictionary<Line, ElementId>();

        public static DirectShapeGeometryUtil CreateNew(ImportInstance inst, Transform transform)
        {
            return new DirectShapeGeometryUtil { m_inst = inst, m_transform = transform };
        }

        /// <summary>
        /// 图纸中的全部直线；给了变换时再按它变换。
        /// </summary>
        public List<Line> GetIncludedCurve()
        {
            List<Line> lines = new List<Line>();
            foreach (GeometryObject obj in m_inst.get_Geometry(new Options()))
            {
                GeometryInstance geoInst = obj as GeometryInstance;
                if (geoInst == null)
                    continue;
                foreach (GeometryObject item in geoInst.GetInstanceGeometry())
                {
                    Line line = item as Line;
                    if (line == null)
                        continue;
                    if (m_transform != null)
                    {
                        Line moved = (Line)line.CreateTransformed(m_transform);
                        m_layerIds[moved] = line.GraphicsStyleId;
                        line = moved;
                    }
                    lines.Add(line);
                }
            }
            return lines;
        }

        /// <summary>
        /// 直线所在的 CAD 图层名：其图形样式的类别名。
        /// </summary>
        public string GetCADLayerName(Line line)
        {
            ElementId styleId;
            if (!m_layerIds.TryGetValue(line, out styleId))
                styleId = line.GraphicsStyleId;
            GraphicsStyle style = m_inst.Document.GetElement(styleId) as GraphicsStyle;
            return style == null ? "" : style.GraphicsStyleCategory.Name;
        }
    }
}
