using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// 管线工具
    /// </summary>
    public static class Tools
    {
        /// <summary>Distance below which two points count as one: 1 mm, in feet.</summary>
        public static double AccuracyNum = 1 / 304.8;

        /// <summary>
        /// 选择管线: the MEP curves of the given class in the document that pass the test.
        /// </summary>
        public static List<MEPCurve> SelectElements(Document doc, Type type, Func<Element, bool> func)
        {
            return new FilteredElementCollector(doc).OfClass(type).WhereElementIsNotElementType()
                .Where(func).OfType<MEPCurve>().ToList();
        }

        /// <summary>
        /// 曲线与水平面交点: the point of the (straight) curve at height z; null when z is outside
        /// its ends or the curve is horizontal.
        /// </summary>
        public static XYZ IntersectionOnCurveWithHorizontalLine(Curve curve, double z)
        {
            XYZ p0 = curve.GetEndPoint(0);
            XYZ p1 = curve.GetEndPoint(1);
            if (Math.Abs(p1.Z - p0.Z) < 1e-9) return null;
            double t = (z - p0.Z) / (p1.Z - p0.Z);
            if (t < 0 || t > 1) return null;
            return p0 + (p1 - p0) * t;
        }

        /// <summary>
        /// 是否线性族: the element is a family instance laid along a line, whose connectors carry
        /// MEP curves.
        /// </summary>
        public static bool IsOwnerFamilyLinear(Document doc, ElementId id)
        {
            FamilyInstance fi = doc.GetElement(id) as FamilyInstance;
            return fi != null && fi.Location is LocationCurve;
        }

        /// <summary>
        /// 族的管线: the elements connected to the family instance's connectors.
        /// </summary>
        public static List<Element> GetOwnerFamilyInstance(Document doc, ElementId id)
        {
            List<Element> elements = new List<Element>();
            FamilyInstance fi = doc.GetElement(id) as FamilyInstance;
            if (fi?.MEPModel?.ConnectorManager == null) return elements;
            foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
            {
                foreach (Connector r in c.AllRefs)
                {
                    if (r.Owner.Id != id && !elements.Any(e => e.Id == r.Owner.Id)) elements.Add(r.Owner);
                }
            }
            return elements;
        }
    }
}
