/*
 * Converts Revit edge, point and curve geometry into polygon or plan form. An edge array becomes
 * one vertex list built from its tessellations, and points and curves are dropped to Z 0 for plan
 * work, or to a chosen height for points.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace BeamUnderSlab1124
{
    public static class JtEdgeArrayExtensionMethods
    {
        /// <summary>
        /// Appends each edge's tessellation points except the last. When the edges run head to
        /// tail, that last point is the next edge's first, so every corner appears once and the
        /// list is an open polygon. A straight edge adds only its start, so a square's four edges
        /// give four points.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<XYZ> GetPolygon(this EdgeArray ea)
        {
            List<XYZ> livv = new List<XYZ>();
            foreach (Edge item in ea)
            {
                Curve curve = item.AsCurve();
                IList<XYZ> pts = curve.Tessellate();
                for (int i = 0; i < pts.Count - 1; i++)
                {
                    livv.Add(pts[i]);
                }
            }

            return livv;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static XYZ To2DXYZ(this XYZ xyz)
        {
            return new XYZ(xyz.X, xyz.Y, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static XYZ To2DXYZ(this XYZ xyz, double realZ)
        {
            return new XYZ(xyz.X, xyz.Y, realZ);
        }

        /// <summary>
        /// Flattens a curve to Z 0. An arc becomes a spline through its flattened tessellation
        /// points; a line, or any other curve whose ends differ in plan, becomes a straight line
        /// between its flattened ends; any other curve throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Curve To2DCurve(this Curve curcurve)
        {
            if (!(curcurve is Arc) && (curcurve.GetEndPoint(0) - curcurve.GetEndPoint(1)).CrossProduct(XYZ.BasisZ).IsZeroLength() == false)
            {
                return Line.CreateBound(curcurve.GetEndPoint(0).To2DXYZ(), curcurve.GetEndPoint(1).To2DXYZ());
            }
            if (curcurve is Line)
            {
                return Line.CreateBound(curcurve.GetEndPoint(0).To2DXYZ(), curcurve.GetEndPoint(1).To2DXYZ());
            }
            if (curcurve is Arc)
            {
                IList<XYZ> pts = curcurve.Tessellate();
                List<XYZ> pts2D = new List<XYZ>();
                foreach (var item in pts)
                {
                    pts2D.Add(item.To2DXYZ());
                }
                return HermiteSpline.Create(pts2D, false);
            }
            throw new Exception("someting else");
        }
    }
}
