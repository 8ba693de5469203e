/*
 * Point and vector helpers in Revit feet: projecting onto planes, faces and unbounded lines,
 * distances measured in plan or in a view, millimetre offsets, and a 2D point-in-loop test.
 * IsInCurveLoop counts, through IsIntersected, the boundary curves that a +Y ray from the point
 * crosses. Several helpers build on ProjectTounboundLine and DistanceToLine.
 */
using Autodesk.Revit.DB;
using CalreRen.GEO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Dim
{
    public static class XYZExt
    {
        public static XYZ CrossDir(this XYZ source, XYZ dir = default)
        {
            // A null dir falls back to +Z. For example, BasisX crossed with Z gives (0,-1,0), the
            // horizontal perpendicular.
            if(dir == null)
            {
                dir = XYZ.BasisZ;
            }
            return source.CrossProduct(dir).Normalize();
        }

       
        /// <summary>
        /// 判断两个方向是否垂直
        /// </summary>
        public static bool IsPerpendicular(this XYZ dir1 , XYZ dir2)
        {
            return dir1.DotProduct(dir2).IsRoundAlmostEqualTo(0);
        }


        public static XYZ ProjectToFace(this XYZ point, PlanarFace plane)
        {
            if (point == null || plane == null)
            {
                return null;
            }
            // The signed distance along the unit normal is removed. For example, point (0,0,5)
            // with origin (0,0,2) and normal +Z gives distance 3 and result (0,0,2).
            double distance = (point - plane.Origin).DotProduct(plane.FaceNormal.Normalize());
            return point - distance * plane.FaceNormal.Normalize();
        }

        public static XYZ ProjectToFace(this XYZ pt, Plane plane)
        {
            if (pt == null || plane == null)
            {
                return null;
            }
            double distance = (pt - plane.Origin).DotProduct(plane.Normal.Normalize());
            return pt - distance * plane.Normal .Normalize();
        }

        public static double DistanceToPFace(this XYZ point, PlanarFace plane)
        {
            if (point == null || plane == null)
            {
                return double.NaN;
            }
            // Face.Project returns null when the point cannot be projected within the face's
            // bounds, which gives NaN here. It does not give the distance to the infinite plane.
            return System.Math.Abs(plane.Project(point)?.Distance ?? double.NaN);
        }

        public static double DistanceToPFace(this XYZ point, Plane plane)
        {
            if (point == null || plane == null)
            {
                return double.NaN;
            }
            // This is the distance to the unbounded plane, which can be taken anywhere.
            return System.Math.Abs((point - plane.Origin).DotProduct(plane.Normal));
        }

        /// <summary>
        /// 求中点
        /// </summary>
        public static XYZ CenterOfTwoPts(XYZ first, XYZ second)
        {
            if (first == null || second == null)
            {
                return null;
            }
            // Nearly coinciding points return first itself instead of a newly built average.
            if (first.X.IsAlmostEqualTo(second.X) && first.Y.IsAlmostEqualTo(second.Y) && first.Z.IsAlmostEqualTo(second.Z))
            {
                return first;
            }
            return (first + second) / 2.0;
        }
        public static double DistanceToLine(this XYZ point, Line line)
        {
            XYZ p = line.GetEndPoint(0);
            XYZ p2 = line.GetEndPoint(1);
            // The cross product's length divided by the segment's length gives the distance to the
            // infinite line through both endpoints. For example, with the line (0,0,0)-(2,0,0) and
            // the point (1,3,0), this is 6/2 = 3. A zero-length line divides by zero.
            return (p2 - p).CrossProduct(point - p).GetLength() / p.DistanceTo(p2);
        }
        public static double DistanceToOnXoy(this XYZ p1, XYZ p2)
        {
            XYZ xYZ = new XYZ(p1.X, p1.Y, 0.0);
            XYZ xYZ2 = new XYZ(p2.X, p2.Y, 0.0);
            // Z is ignored and the result is rounded to six decimal places.
            return System.Math.Round(xYZ.DistanceTo(xYZ2), 6);
        }
        public static double DistanceToInView(this XYZ p1, XYZ p2, View view)
        {
            // The inverse crop-box transform maps model points into view coordinates, so the XY
            // distance is measured in the view's plane.
            Transform inverse = view.CropBox.Transform.Inverse;
            XYZ xyz = inverse.OfPoint(p1);
            XYZ xyz2 = inverse.OfPoint(p2);
            return xyz.DistanceToOnXoy(xyz2);
        }
        public static double DisByVector(this XYZ p1, XYZ p2, XYZ vector)
        {
            // The offset is normalized first, so the result is a direction cosine, not a length.
            // For example, (0,0,0) to (10,0,0) against (1,0,0) gives 1.
            return (p2 - p1).Normalize().DotProduct(vector);
        }
        public static XYZ ProjectTounboundLine(this XYZ point, Line line)
        {
            try
            {
                var newLine = Line.CreateUnbound(line .Origin , line .Direction );
                XYZ rePt = newLine.Project(point).XYZPoint;
                return rePt;
            }
            catch (Exception)
            {
                // If building or projecting onto the unbounded line throws, the input point is
                // returned unchanged.
                return point;
            }

        }

        public static bool IsParallelWithXoy(this XYZ  dir)
        {
            // True for horizontal directions; for a face normal, that means the face is vertical.
            return Math.Abs(dir.Normalize().Z).IsAlmostEqualTo(0.0);
        }
        public static XYZ MoveByX(this XYZ source, double dis_mm)
        {
            return new XYZ(source.X + dis_mm.MilliMeterToFeet(), source.Y, source.Z);
        }
        public static XYZ MoveByY(this XYZ source, double dis_mm)
        {
            return new XYZ(source.X, source.Y + dis_mm.MilliMeterToFeet() , source.Z);
        }

        public static XYZ MoveByZ(this XYZ source, double dis_mm)
        {
            return new XYZ(source.X, source.Y , source.Z + dis_mm.MilliMeterToFeet());
        }

        public static XYZ FindDirTo(this XYZ pt,Line line)
        {
            XYZ projectXYZ = pt.ProjectTounboundLine(line);
            return projectXYZ - pt;
        }

        public static XYZ FindDirTo(this XYZ pt , PlanarFace face)
        {
           var projectXYZ =  ProjectToFace(pt, face);
            // This is the vector from the point to its foot on the face's plane. Its length is the
            // distance, and it is not normalized.
            return  projectXYZ - pt;
        }

        /// <summary>
        /// 容差值的比较
        /// </summary>
        public static bool IsAlmostEqualToForYX(this XYZ x, XYZ y)
        {
            return x.X.IsAlmostEqualTo(y.X) && x.Y.IsAlmostEqualTo(y.Y) && x.Z.IsAlmostEqualTo(y.Z);
        }


        public static bool IsAlmostParallelForYX(this XYZ x, XYZ y)
        {
            // Both vectors are normalized, so only the same direction counts. (1,0,0) and (-2,0,0)
            // give false.
            return x.Normalize().X.IsAlmostEqualTo(y.Normalize().X) && x.Normalize().Y.IsAlmostEqualTo(y.Normalize().Y) && x.Normalize().Z.IsAlmostEqualTo(y.Normalize().Z);
        }

        public static XYZ Center(this IEnumerable<XYZ> pts)
        {
            // The plain average of the points. Aggregate throws on an empty sequence.
            XYZ total = pts.Aggregate((x, y) => x + y);
            return total / pts.Count();
        }

        public static XYZ MoveByVectorAlignWithTarget(this XYZ source, XYZ vector, XYZ target)
        {
            // This moves the point along the vector until it matches the target's coordinate on
            // that axis, if the vector is unit length. For example, source (0,0,0), target (5,3,0)
            // and vector +X give (5,0,0).
            return source +(target - source).DotProduct(vector) * vector;
        }

        public static bool HasProjectPtOn(this XYZ pt , Line line  )
        {
            XYZ projectPt = pt.ProjectTounboundLine(line);
            // The tolerance is 1 mm from the unbounded line, so points beyond the segment's ends
            // also pass.
            return projectPt.DistanceTo(pt) < 1d.ToFeet();
        }

        public static bool HasProjectPtOn(this XYZ pt, PlanarFace face )
        {
            return face.Project(pt) != null;
        }




        public static Line OffsetPredicularLine(this XYZ oringin  , XYZ dir,double dis_mm  )
        {
           XYZ otherDir = dir.CrossDir();
            // The line has the length of dir, shifted sideways by dis_mm along dir × Z. For
            // example, dir (1,0,0) with 100 mm gives a 1 ft line about 0.328 ft toward -Y.
            return Line.CreateBound(oringin + dis_mm.MilliMeterToFeet() * otherDir ,oringin + dir + dis_mm.MilliMeterToFeet() * otherDir );
        }

        public static Line HostLine(this XYZ pt, List<Line> lines)
        {
            // This returns the line nearest to the point, measured to each infinite line. An empty
            // list gives null.
            return lines.MinItem(x=>XYZExt.DistanceToLine(pt, x));
        }


        public static List<XYZ> PtsOnLine(this IEnumerable<XYZ> pts , Line line)
        {
           // This keeps the points within 5 mm of the infinite line through the line's endpoints.
           return pts.Where(x => XYZExt.DistanceToLine(x, line) < 5d.ToFeet()).ToList();
        }
        public static bool IsIntersected(XYZ pickPoint, Curve roomCurve)
        {
            XYZ startPt = roomCurve.GetEndPoint(0);
            XYZ endPt = roomCurve.GetEndPoint(1);
            XYZ target = pickPoint + 10 * XYZ.BasisY;
            // Only the endpoints are used, so an arc is tested as its straight chord. The 1E-06
            // shift on the lower X bound makes a ray that passes exactly through a shared vertex
            // count for one curve, not both.
            if (pickPoint.X > Math.Min(startPt.X, endPt.X) + 1E-06 && pickPoint.X < Math.Max(startPt.X, endPt.X))
            {
                // The ray from the point towards +Y meets the curve where its chord passes above the point.
                if (pickPoint.Y < startPt.Y + (endPt.Y - startPt.Y) * (pickPoint.X - startPt.X) / (endPt.X - startPt.X))
                {
                    if (pickPoint.X > Math.Min(startPt.X, endPt.X) + 1E-06 && pickPoint.X < Math.Max(startPt.X, endPt.X))
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if (!(pickPoint.X < endPt.X) || !(pickPoint.X > startPt.X) || !(pickPoint.Y > startPt.Y))
                {
                    return false;
                }
                if (!((endPt.Y - startPt.Y).IsRoundAlmostEqualTo(0) && (endPt.X - startPt.X).IsRoundAlmostEqualTo(0)) && pickPoint.X > Math.Min(startPt.X, endPt.X) + 1E-06 && pickPoint.X < Math.Max(startPt.X, endPt.X))
                {
                    return true;
                }
            }
            return false;
        }
        public static bool IsInCurveLoop(this XYZ pickPoint, CurveLoop roomBoundary)
        {
            // Even-odd rule in plan. For example, in the square (0,0)-(10,10), point (5,5) crosses
            // only the top edge. The vertical sides fail the X test, and the bottom edge lies
            // below the point. The count of 1 is odd, so the result is true.
            int count = 0;
            foreach (Curve item in roomBoundary)
            {
                if (IsIntersected(pickPoint, item))
                {
                    count++;
                }
            }
            return count % 2 != 0;
        }

        public static XYZ VectorToLine(this XYZ pt , Line line)
        {
            XYZ project = pt.ProjectTounboundLine(line);
            // This gives the same vector as FindDirTo(Line): from the point to its foot on the
            // unbounded line.
            return project - pt;
        }
    }
}
