/*
 * Extension helpers for Revit geometry: reducing curves to an XY bounding box, offsetting lines
 * and arcs, taking a curve's parametric midpoint, and pulling Solid objects out of an element's
 * geometry. The curve helpers work either on tessellated points or on the curve's own definition,
 * and the element helpers look one level into GeometryInstance symbol geometry.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace FaceGenElement
{
    internal static class CurveMethods
    {
        /// <summary>
        /// Returns two points: the lower-left corner, then the upper-right corner of the XY
        /// bounding box of all tessellated points, both at Z = 0. For a rectangle from (0,0,5) to
        /// (2,3,5) the result is (0,0,0) and (2,3,0). With no curves the starting values survive,
        /// so min is (99999999.9, 99999999.9, 0) and max is the negated pair.
        /// </summary>
        internal static List<XYZ> GetOpeningPts(this List<Curve> curves)
        {
            List<XYZ> pts = new List<XYZ>();
            double maxX = -99999999.9;
            double maxY = -99999999.9;
            double minX = 99999999.9;
            double minY = 99999999.9;
            XYZ minXYZ;
            XYZ maxXYZ;

            curves.ForEach(c => pts.AddRange(c.Tessellate()));
            pts.ForEach(pt =>
            {
                if (pt.X > maxX)
                    maxX = pt.X;
                if (pt.X < minX)
                    minX = pt.X;
                if (pt.Y > maxY)
                    maxY = pt.Y;
                if (pt.Y < minY)
                    minY = pt.Y;
            });
            minXYZ = new XYZ(minX, minY, 0);
            maxXYZ = new XYZ(maxX, maxY, 0);
            // The same list is reused for the result, so the tessellated points are discarded
            // here.
            pts.Clear();
            pts.Add(minXYZ);
            pts.Add(maxXYZ);
            return pts;
        }

        /// <summary>
        /// Moves a line sideways along normal × direction, or changes an arc's radius; any other
        /// curve type returns null.
        /// </summary>
        internal static Curve MakeOffset(this Curve curve, XYZ normal, double distance)
        {
            Curve curveOffset = null;
            if (curve is Arc)
            {
                Arc arc = curve as Arc;
                XYZ center = arc.Center;
                // A positive distance enlarges the radius. The arc is rebuilt from angle 0 to 2π
                // on its own axes, so the result is a full circle around the same center.
                double radius = arc.Radius + distance;
                XYZ xDirN = arc.XDirection.Normalize();
                XYZ yDirN = arc.YDirection.Normalize();
                curveOffset = Arc.Create(center, radius, 0, Math.PI * 2, xDirN, yDirN);
            }
            else if (curve is Line)
            {
                // With normal = Z and a line running along +X, Z × X = +Y, so the line moves by
                // distance toward +Y; a negative distance moves it the other way.
                XYZ direcitonN = normal.CrossProduct((curve as Line).Direction).Normalize();
                curveOffset = Line.CreateBound(curve.GetEndPoint(0) + distance * direcitonN, curve.GetEndPoint(1) + distance * direcitonN);
            }
            return curveOffset;
        }

        public static XYZ GetMidPoint(this Curve curve)
        {
            // Normalized parameter 0.5 is the parametric middle, which for a Line is the point
            // halfway along its length.
            return curve.Evaluate(0.5, true);
        }

    }

    internal static class ElementMethods
    {
        /// <summary>
        /// Collects top-level solids and, for each GeometryInstance, the solids of its symbol
        /// geometry. Those are in the symbol's own coordinates, not moved by the instance
        /// transform. Empty solids are not filtered out.
        /// </summary>
        public static List<Solid> GetSolids(this Element ele, ViewDetailLevel detailLevel)
        {
            List<Solid> solids = new List<Solid>();
            Options options = new Options();
            options.DetailLevel = detailLevel;
            GeometryElement gel = ele.get_Geometry(options);
            foreach (GeometryObject go in gel)
            {
                if (go is Solid solid)
                {
                    solids.Add(solid);
                }
                else if (go is GeometryInstance gi)
                {
                    GeometryElement gei = gi.GetSymbolGeometry();
                    foreach (GeometryObject goi in gei)
                    {
                        if (goi is Solid solidi)
                        {
                            solids.Add(solidi);
                        }
                    }
                }
            }
            return solids;
        }

        /// <summary>
        /// Coarse-detail variant that returns the first solid found in the same search order, or
        /// null when there is none.
        /// </summary>
        public static Solid GetSolid(this Element ele)
        {
            Options options = new Options();
            options.DetailLevel = ViewDetailLevel.Coarse;
            GeometryElement gel = ele.get_Geometry(options);
            foreach (GeometryObject go in gel)
            {
                if (go is Solid solid)
                {
                    return solid;
                }
                else if (go is GeometryInstance gi)
                {
                    GeometryElement gei = gi.GetSymbolGeometry();
                    foreach (GeometryObject goi in gei)
                    {
                        if (goi is Solid solidi)
                        {
                            return solidi;
                        }
                    }
                }
            }
            return null;
        }
    }
}
