using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace ModelingTools
{
    /// <summary>
    /// 线的扩展方法
    /// </summary>
    internal static class LineMethod
    {
        /// <summary>
        /// The line Exchange StartPoint and EndPoint
        /// </summary>
        /// <param name="line">line</param>
        /// <returns></returns>
        public static Line ExChange(this Line line)
        {
            // Same endpoints with the direction reversed.
            return Line.CreateBound(line.GetEndPoint(1), line.GetEndPoint(0));
            
        }
        /// <summary>
        /// Returns a line that lengthens in both directions
        /// </summary>
        /// <param name="line">line</param>
        /// <param name="length">length</param>
        /// <returns>Long line for origin length</returns>
        public static Line Extend(this Line line, double length)
        {
            // length is split over both ends: a 10-foot line extended by 10 becomes 20 feet, with
            // 5 added at each end.
            XYZ pt1 = line.GetEndPoint(0);
            XYZ pt2 = line.GetEndPoint(1);
            XYZ v = line.Direction;
            XYZ pt3 = pt1 - v * length / 2;
            XYZ pt4 = pt2 + v * length / 2;
            return Line.CreateBound(pt3, pt4);


        }

        /// <summary>
        /// Returns the intersection point of a circuit line and a plane
        /// </summary>
        /// <param name="line">line</param>
        /// <param name="plane">plane</param>
        /// <returns>intersection</returns>
        public static XYZ GetIntersectWithPlane(this Line line, Plane plane)
        {
            XYZ vector = line.Direction; 
            XYZ ray1 = plane.Origin - line.GetEndPoint(0); 
            XYZ ray2 = line.GetEndPoint(1) - line.GetEndPoint(0); 
            // h is the parameter along the segment from endpoint 0 to 1. Example: endpoints at Z 0
            // and 10 and plane Z = 4 with normal Z give h = 0.4. A line parallel to the plane
            // divides by zero; the infinity or NaN fails the range test and gives null.
            double h = plane.Normal.DotProduct(ray1) / plane.Normal.DotProduct(ray2); 
            // Only hits within the bound segment, ends included, are returned.
            bool is3 = h <= 1 && h >= 0;
            XYZ ray3 = ray2.Multiply(h); 
            return is3 ? line.GetEndPoint(0) + ray3 : null;                
         }

        /// <summary>
        /// Whether two lines are equal
        /// </summary>
        /// <param name="line1">line1</param>
        /// <param name="line2">line2</param>
        /// <returns>flag</returns>
        public static bool IsEqual(this Line line1, Line line2)
        {
            SetComparisonResult s = line1.Intersect(line2);
            // Equal, or one line containing the other with lengths differing by less than 0.01
            // foot.
            return (s == SetComparisonResult.Equal) ||
                 (
                      s == SetComparisonResult.Subset
                        && (Math.Abs(line1.ApproximateLength - line2.ApproximateLength) < 0.01))
                ||
                 (
                    s == SetComparisonResult.Superset
                        && (Math.Abs(line2.ApproximateLength - line1.ApproximateLength) < 0.01));
        }

        /// <summary>
        /// Returns the intersecting line of the specified two lines
        /// </summary>
        /// <param name="line1">line1</param>
        /// <param name="line2">line2</param>
        /// <returns>intersection</returns>
        public static Line OverLap(this Line line1, Line line2)
        {
            var frame = Plane.CreateByNormalAndOrigin(line1.Direction, line1.GetEndPoint(0));
            var transform = Transform.Identity;
            transform.Origin = frame.Origin;
            transform.BasisX = frame.Normal;
            transform.BasisY = frame.XVec;
            transform.BasisZ = frame.YVec;
            var toLocal = transform.Inverse;
            var pts = new List<XYZ> {

                toLocal.OfPoint(line1.GetEndPoint(0)),
                toLocal.OfPoint(line1.GetEndPoint(1)),
                toLocal.OfPoint(line2.GetEndPoint(0)),
                toLocal.OfPoint(line2.GetEndPoint(1))
            };
            // After sorting the four transformed ends by X, the middle two bound the shared part
            // of overlapping collinear lines.
            pts.Sort((a, b) => a.X.CompareTo(b.X));
            // Only parallel lines give a result; all others give null.
            if (line1.Direction.CrossProduct(line2.Direction).IsZeroLength())
            {
                var pt1 = pts[1];
                var pt2 = pts[2];
                var start = transform.OfPoint(pt1);
                var end = transform.OfPoint(pt2);
                return Line.CreateBound(start, end);               
            }
            else
            { 
                return null; 
            }
        }

        /// <summary>
        /// Normalized to XOZ plane
        /// </summary>
        /// <param name="line">line</param>
        /// <returns>line in XOZ</returns>
        public static Line ToZero(this Line line)
        {
            XYZ p1 = line.GetEndPoint(0);
            XYZ p2 = line.GetEndPoint(1);
            // Throws when the flattened endpoints coincide, for example for a line along Y.
            return Line.CreateBound(new XYZ(p1.X, 0, p1.Z), new XYZ(p2.X, 0, p2.Z));
        }
        
        /// <summary>
        /// Normalized to specific height
        /// </summary>
        /// <param name="line">line</param>
        /// <param name="z">height</param>
        /// <returns>line in specific height</returns>
        public static Line ToLevel(this Line line, double z)
        {
            XYZ p1 = line.GetEndPoint(0);
            XYZ p2 = line.GetEndPoint(1);
            // Throws for a vertical line, whose endpoints become equal.
            return Line.CreateBound(new XYZ(p1.X, p1.Y, z), new XYZ(p2.X, p2.Y, z));
        }

      }
    
}
