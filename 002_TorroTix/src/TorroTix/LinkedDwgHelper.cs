using System;
using System.Collections.Generic;


using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using System.Windows.Forms;
using winColor = System.Windows.Media.Color;
using Autodesk.Revit.DB.ExtensibleStorage;


using ElementX = System.Tuple<Autodesk.Revit.UI.UIView, Autodesk.Revit.DB.Element>;

namespace TorroTix
{
    /// <summary>
    /// Wraps one linked DWG instance and the settings for placing family instances from its blocks.
    /// </summary>
    public class LinkedDwgHelper
    {
        public delegate string LastedNewInstanceCommit(FamilyInstance newInst, ReferenceWithContext result, CADBlockEntity blockInst);
        public event LastedNewInstanceCommit LastedNewInstanceCommitHandle;

        Document m_doc;
        ImportInstance m_linkedDwginst;

        GeometryElement m_symbolGeoElem;

        Transform m_dwgdeftogeoinst;
        Transform m_Rotatetr;
        double m_angle;
        string m_strTransName;
        View3D m_view3D;

        FamilyPlacementType m_FamilyPlacementType;
        int m_HostType;

        List<ElementId> m_AllModelElementIds;
        BuiltInCategory m_SearchCatId;

        ReferenceIntersector m_referenceIntersector;
        bool m_bAutoCalc;
        double m_InputOffset;

        /// <summary>
        /// GLS扩展数据SchemaName和字段FieldName
        /// </summary>
        private static string BRIRODOR_DWGSchemaName;
        private static string BRIRODOR_DWGSchemaGuid;
        private static string BRIRODOR_DWGFieldName;

        public LinkedDwgHelper(ImportInstance linkedDwginst)
        {
            m_linkedDwginst = linkedDwginst;
            m_doc = linkedDwginst.Document;
            Options geoOp = new Options();
            // Computing references lets geometry from this drawing yield References.
            geoOp.ComputeReferences = true;
            m_symbolGeoElem = linkedDwginst.get_Geometry(geoOp);
            // Only the transform of the last geometry object is kept.
            foreach (GeometryObject geoobj in m_symbolGeoElem)
            {
                GeometryInstance geoinst = geoobj as GeometryInstance;
                m_dwgdeftogeoinst = geoinst.Transform;
            }

            m_angle = 0;
            // Built after m_angle is set, so an angle of 0 gives a name ending in "0度".
            m_strTransName = "BRIRODOR:绕Z轴旋转" + m_angle.ToString() + "度";

            m_view3D = null;

            // Automatic calculation starts off, with a zero offset.
            m_bAutoCalc = false;
            m_InputOffset = 0;
        }

        public ImportInstance GetImportinstance()
        {
            return m_linkedDwginst;
        }

        /// <summary>
        /// 链接图纸的图层名（图纸中曲线所在的图层），按名称排序。
        /// </summary>
        public List<string> GetLayerNames()
        {
            List<string> names = new List<string>();
            foreach (Curve curve in GetCurves())
            {
                string name = GetLayerName(curve);
                if (name != null && !names.Contains(name))
                {
                    names.Add(name);
                }
            }
            names.Sort();
            return names;
        }

        /// <summary>
        /// 图层上的曲线，已变换到项目坐标。
        /// </summary>
        public List<Curve> GetLayerCurves(string layerName)
        {
            List<Curve> curves = new List<Curve>();
            foreach (Curve curve in GetCurves())
            {
                if (GetLayerName(curve) == layerName)
                {
                    curves.Add(curve);
                }
            }
            return curves;
        }

        private IEnumerable<Curve> GetCurves()
        {
            foreach (GeometryObject geoobj in m_symbolGeoElem)
            {
                GeometryInstance geoinst = geoobj as GeometryInstance;
                if (geoinst == null)
                {
                    continue;
                }
                foreach (GeometryObject obj in geoinst.GetInstanceGeometry())
                {
                    Curve curve = obj as Curve;
                    if (curve != null)
                    {
                        yield return curve;
                    }
                }
            }
        }

        private string GetLayerName(GeometryObject obj)
        {
            GraphicsStyle style = m_doc.GetElement(obj.GraphicsStyleId) as GraphicsStyle;
            if (style == null || style.GraphicsStyleCategory == null)
            {
                return null;
            }
            return style.GraphicsStyleCategory.Name;
        }
    }
}
