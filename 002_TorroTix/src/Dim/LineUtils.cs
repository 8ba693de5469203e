/*
 * Geometry helpers on Revit lines and point sets that the dimension code uses to compare, measure
 * and combine lines. Tolerances passed in parameters named with _mm are converted with
 * UnitExt.ToFeet before any length comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using BRIRODORRevit;
using DocGarvotia;
namespace Dim
{
    public static class LineUtils
    {
        /// <summary>
        ///     得到这条线的端点
        /// </summary>
        public static List<XYZ> Pts(this Autodesk.Revit.DB.Line line)
        {
            return new List<XYZ> { line.GetEndPoint(0), line.GetEndPoint(1) };
        }
        public static Autodesk.Revit.DB.Solid OffsetByDirGenerateSolid(Autodesk.Revit.DB.Line line, XYZ dir, double height, double thickness =0.06561679790026247)
        {
            // The base line is first offset by thickness through CreateOffsetLine about the Z
            // axis. p3 and p4 are the offset ends moved by dir and raised by height. The four-edge
            // loop p1, p2, p3, p4 is then extruded along Z by height plus thickness.
            var newLine = line.CreateOffsetLine(thickness,BrirodorXYZExtend.XYZ_Z);
            var p1 = newLine.GetEndPoint(0);
            var p2 = newLine.GetEndPoint(1);
            var p3 = p2.Add(dir).Add(height * BrirodorXYZExtend.XYZ_Z);
            var p4 = p1.Add(dir).Add(height * BrirodorXYZExtend.XYZ_Z);

            var lineLst = new List<Curve>();
            lineLst.Add(Autodesk.Revit.DB.Line.CreateBound(p1,p2));
            lineLst.Add(Autodesk.Revit.DB.Line.CreateBound(p2,p3));
            lineLst.Add(Autodesk.Revit.DB.Line.CreateBound(p3,p4));
            lineLst.Add(Autodesk.Revit.DB.Line.CreateBound(p4,p1));

            var curveLoop = CurveLoop.Create(lineLst);
           var solid= GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop>() { curveLoop },XYZ.BasisZ, height + thickness);
            return solid;


        }

        /// <summary>
        /// 过滤路点 仅仅保留最远的两个点
        /// </summary>
        public static List<XYZ> GetMaxDistancePts(this IEnumerable<XYZ> Pts, XYZ dir = null)
        {
            var result = new List<XYZ>();
            double allDistance = 0;
            // Every ordered pair is compared, and only a strictly greater distance replaces the
            // pair, so ties keep the first pair found. For example, (0,0,0), (3,0,0) and (1,4,0)
            // give distances 3, 4.12 and 4.47, and the result is (3,0,0), (1,4,0). With fewer than
            // two distinct points the result is empty. When dir is given, DirDistanceTo replaces
            // the plain distance.
            for (int i = 0; i < Pts.Count(); i++)
            {
                var pt1 = Pts.ElementAt(i);
                for (int j = 0; j < Pts.Count(); j++)
                {
                    var pt2 = Pts.ElementAt(j);
                    var curDistance = dir != null ? pt1.DirDistanceTo(pt2, dir) : pt1.DistanceTo(pt2);
                    if (curDistance > allDistance)
                    {
                        allDistance = curDistance;
                        result = new List<XYZ>() { pt1, pt2 };
                    }
                }
            }
           return result;
        }

        public static bool IsAlmostCollinear(this Autodesk.Revit.DB.Line line, Autodesk.Revit.DB.Line other, double tolerance_mm)
        {
            // Directions must match, either way round. Only other's first end point is tested
            // against line's infinite extension, which is enough because parallel lines keep a
            // constant gap.
            return (line.Direction.IsAlmostEqualTo(other.Direction) || line.Direction.IsAlmostEqualTo(other.Direction.Negate())) &&
                   XYZExt.ProjectTounboundLine(other.GetEndPoint(0), line).DistanceTo(other.GetEndPoint(0)) < UnitExt.ToFeet(tolerance_mm);
        }
        public static bool IsEqualWith(this Autodesk.Revit.DB.Line line, Autodesk.Revit.DB.Line line2)
        {
            // The endpoints must match in the same order or swapped, using the point IsEqual
            // extension.
            return line.GetEndPoint(0).IsEqual(line2.GetEndPoint(0)) && line.GetEndPoint(1).IsEqual(line2.GetEndPoint(1)) ||
                   line.GetEndPoint(0).IsEqual(line2.GetEndPoint(1)) && line.GetEndPoint(1).IsEqual(line2.GetEndPoint(0));
        }
        public static List<XYZ> GetAllIntersectPts(this IEnumerable<Autodesk.Revit.DB.Line> lines, double tolerence_mm = 3d)
        {
            var xyzs = new List<XYZ>();
            for (var i = 0; i < lines.Count(); i++)
            {
                var line1 = lines.ElementAt(i);
                // Starting j at i + 1 tests each unordered pair once. A null intersection is
                // skipped, and a point within UnitExt.ToFeet(tolerence_mm) of one already found is
                // dropped. For example, three lines crossing at one point give a single entry.
                for (var j = i + 1; j < lines.Count(); j++)
                {
                    var line2 = lines.ElementAt(j);
                    var pt = line1.IntersectionPoints(line2);
                    if (pt == null) continue;
                    if (xyzs.All(x => x.DistanceTo(pt) > UnitExt.ToFeet(tolerence_mm)))
                    {
                        xyzs.Add(pt);
                    }
                }
            }
            return xyzs;
        }
    }
}
