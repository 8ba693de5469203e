using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MepProjects
{
    /// <summary>
    /// 曲线扩展方法
    /// </summary>
    public static class CurveMethods
    {
        /// <summary>
        /// 平面相交: where the two lines cross seen from above, the point of this line there;
        /// null when they do not cross inside both (ends excluded) or are parallel.
        /// </summary>
        public static XYZ InteSectWith(this Line line1, Line line2)
        {
            XYZ p = line1.GetEndPoint(0), r = line1.GetEndPoint(1) - p;
            XYZ q = line2.GetEndPoint(0), s = line2.GetEndPoint(1) - q;
            double den = r.X * s.Y - r.Y * s.X;
            if (Math.Abs(den) < 1e-9) return null;
            double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / den;
            double u = ((q.X - p.X) * r.Y - (q.Y - p.Y) * r.X) / den;
            double eps = Tools.AccuracyNum / Math.Max(r.GetLength(), 1e-9);
            if (t <= eps || t >= 1 - eps || u < 0 || u > 1) return null;
            return p + r * t;
        }

        /// <summary>
        /// 按点分段: the curve cut at the points that lie on it, as lines from start to end.
        /// Points off the curve or at its ends are left out.
        /// </summary>
        public static List<Curve> Intersect(this Curve curve, List<XYZ> points)
        {
            XYZ p0 = curve.GetEndPoint(0), p1 = curve.GetEndPoint(1);
            double length = p0.DistanceTo(p1);
            List<double> ts = new List<double>();
            foreach (XYZ pt in points)
            {
                double a = p0.DistanceTo(pt), b = pt.DistanceTo(p1);
                if (Math.Abs(a + b - length) > Tools.AccuracyNum || a < Tools.AccuracyNum || b < Tools.AccuracyNum) continue;
                if (!ts.Any(t => Math.Abs(t - a) < Tools.AccuracyNum)) ts.Add(a);
            }
            ts.Sort();
            List<Curve> curves = new List<Curve>();
            XYZ start = p0;
            XYZ dir = (p1 - p0).Normalize();
            foreach (double t in ts)
            {
                XYZ end = p0 + dir * t;
                curves.Add(Line.CreateBound(start, end));
                start = end;
            }
            curves.Add(Line.CreateBound(start, p1));
            return curves;
        }

        /// <summary>
        /// 管线所在空间: the room the curve's midpoint is in; null when none.
        /// </summary>
        public static Element GetSpaces(this MEPCurve mep)
        {
            Curve curve = (mep.Location as LocationCurve).Curve;
            return mep.Document.GetRoomAtPoint(curve.Evaluate(0.5, true));
        }
    }
}
