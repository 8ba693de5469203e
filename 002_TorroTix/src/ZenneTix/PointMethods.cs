/*
 * Point and direction helpers. They convert between screen pixels and model points in the active
 * view, and classify a direction's angle and quadrant for GetAngle and the InRegion inside test.
 * They also measure point-to-line distances, test whether a point is on a line, project points,
 * intersect lines and search for nearest points. IsNearTo is the shared per-axis tolerance check:
 * flag 0 means 0.0003 ft, flag 1 means 1.5% of the first vector's length, and any other flag means
 * that many millimetres.
 */
namespace ZenneTix
{
    #region Namespaces
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Security.Policy;
    using Rectangle = Autodesk.Revit.DB.Rectangle;
    using Point = System.Drawing.Point;
    using System.Runtime.CompilerServices;
    #endregion
    /// <summary> 点的方法 </summary>
    internal static class PointMethods
    {
        /// <summary> 点到点的距离 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DistanceTo(this Point pt1, Point pt2)
        {
            // Euclidean distance in pixels; for example, (0,0) to (3,4) gives 5.
            return Math.Sqrt(
                Math.Pow(pt2.X - pt1.X, 2) +
                Math.Pow(pt2.Y - pt1.Y, 2)
                );
        }

        /// <summary> 点到当前视图下的屏幕坐标 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ ToRevitPt(this Point ptScreen, UIDocument uiDoc)
        {
            var document = uiDoc.Document;
            // Prefers the open UIView of the active view and otherwise falls back to
            // GetOpenUIView.
            var uiView = uiDoc.GetOpenUIViews().FirstOrDefault(u => u.ViewId == document.ActiveView.Id) ?? document.ActiveView.GetOpenUIView();
            var view = (View)document.GetElement(uiView.ViewId);
            // The view frame is built from the view origin with its right, up and view directions
            // as the axes.
            var transform = Transform.Identity;
            transform.Origin = view.Origin;
            transform.BasisX = view.RightDirection;
            transform.BasisY = view.UpDirection;
            transform.BasisZ = view.ViewDirection;
            // Window coordinates are in screen pixels; Bottom serves as the lower y bound and Top
            // as the upper one.
            var rect = uiView.GetWindowRectangle();

            var xmin = (double)rect.Left;
            var xmax = (double)rect.Right;
            var ymin = (double)rect.Bottom;
            var ymax = (double)rect.Top;
            var xyzS = uiView.GetZoomCorners();
            var xyzMinRevit = xyzS.First().TransformTo(transform);
            var xyzMaxRevit = xyzS.ElementAt(1).TransformTo(transform);
            var xmin2 = xyzMinRevit.X;
            var xmax2 = xyzMaxRevit.X;
            var ymin2 = xyzMinRevit.Y;
            var ymax2 = xyzMaxRevit.Y;

            /*将屏幕上的点换成revit中的视图坐标*/
            var view3d = (View)document.GetElement(uiView.ViewId);
            var left = default(XYZ);
            var right = default(XYZ);
            // Keeps the zoom corners of the last open view whose id matches; if none matches, left
            // and right stay null.
            foreach (var uIView2 in uiDoc.GetOpenUIViews())
            {
                if (uIView2.ViewId == view3d.Id)
                {
                    var zoomCorners = uIView2.GetZoomCorners();
                    left = zoomCorners.First();
                    right = zoomCorners.ElementAt(1);
                }
            }
            // Linear interpolation: the pixel's fraction across the window scales the span between
            // the zoom corners. For example, Left 100, Right 500 and X 300 give 0.5, which is
            // halfway between the corners' X values.
            var p = new XYZ(
                left.X + (right.X - left.X) * ((ptScreen.X - xmin) / (xmax - xmin)),
                left.Y + (right.Y - left.Y) * ((ptScreen.Y - ymin) / (ymax - ymin)),
                0);
            // The interpolated point is passed through ToRelative for the view and then
            // InverseTransformed with the view frame to give the returned point.
            var pINXY = view3d.ToRelative(p);
            var inputPoint = pINXY.InverseTransformed(transform);
            return inputPoint;
        }

        /// <summary> 当前视图下点的revit坐标到屏幕坐标 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point ToWindowsPt(this XYZ pointInRevit, UIDocument uiDoc)
        {
            var document = uiDoc.Document;
            var uiView = uiDoc.GetOpenUIViews().FirstOrDefault(u => u.ViewId == document.ActiveView.Id) ?? document.ActiveView.GetOpenUIView();
            var view = (View)document.GetElement(uiView.ViewId);
            var transform = Transform.Identity;
            transform.Origin = view.Origin;
            transform.BasisX = view.RightDirection;
            transform.BasisY = view.UpDirection;
            transform.BasisZ = view.ViewDirection;
            var xyzS = uiView.GetZoomCorners();

            var rect = uiView.GetWindowRectangle();
            var xminRevit = xyzS.First().X;
            var xmaxRevit = xyzS.ElementAt(1).X;
            var yminRevit = xyzS.First().Y;
            var ymaxRevit = xyzS.ElementAt(1).Y;
            var xmin = (double)rect.Left;
            var xmax = (double)rect.Right;
            var ymin = (double)rect.Bottom;
            var ymax = (double)rect.Top;
            var view3d = (View)document.GetElement(uiView.ViewId);
            var center = default(XYZ);
            var direction = default(XYZ);
            // Unlike the reverse conversion, this loop stops at the first matching open view.
            foreach (var iview2 in uiDoc.GetOpenUIViews())
            {
                if (iview2.ViewId == view3d.Id)
                {
                    var zoomCorners = iview2.GetZoomCorners();
                    center = zoomCorners.First();
                    direction = zoomCorners.ElementAt(1);
                    break;
                }
            }
            var retE = view3d.ToRelative(pointInRevit);
            var retTransform = retE.InverseTransformed(transform);
            // This inverts the mapping in ToRevitPt: the point's fraction between the zoom corners
            // is scaled across the window in pixels.
            var x = xmin + (xmax - xmin) * ((retTransform.X - center.X) / (direction.X - center.X));
            var y = ymin + (ymax - ymin) * ((retTransform.Y - center.Y) / (direction.Y - center.Y));
            // The casts to int drop the fractional pixel.
            return new Point((int)x, (int)y);
        }

        /// <summary> 点与指法向量形成的平面的夹角 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetAngle(this XYZ normal1, XYZ normal2, XYZ viewNormal)
        {
            // The quadrant is found by the three-vector Getquartile overload, with normal1 as the
            // right direction and viewNormal as the up direction.
            var normal2InNormal1 = normal2.Getquartile(normal1, viewNormal);
            var angle = normal1.AngleTo(normal2);
            var reAng = 2 * Math.PI - angle;
            // AngleTo returns a value from 0 to π, so result equals angle here.
            var result = angle > reAng ? reAng : angle;
            // Quadrants Three and Fourth keep the angle, and the others give 2π minus it, so
            // results range over 0 to 2π; for example, π/2 in quadrant One becomes 3π/2.
            return normal2InNormal1 == Quartile.Three || normal2InNormal1 == Quartile.Fourth ? result : 2 * Math.PI - result;
        }

        /// <summary> 方向集合里是否包含指定方向 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Contain(this List<XYZ> directions, XYZ direction, int flag)
        {
            foreach (var r in directions)
            {
                // For unit vectors, flag 0 requires a match within about 10 degrees; any other
                // flag accepts everything except a nearly opposite direction.
                if (r.DotProduct(direction) > (flag == 0 ? 0.985 : -0.985))
                    return true;
            }
            return false;
        }

        /// <summary> 点到线的水平距离 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DistanceToLine(this XYZ pt, Line line, bool extend)
        {
            var start = line.GetEndPoint(0);
            var end = line.GetEndPoint(1);
            // The shifted start only feeds the angle test below; the projection still uses the
            // bound line.
            if (extend) start = start - 1000000 * (end - start).Normalize();
            // Project on a bound line gives the nearest point on the segment, so this is the
            // distance to the segment.
            var distance = pt.DistanceTo((line.Project(pt)).XYZPoint);
            // A point exactly on the segment falls back to Line.Distance.
            if (distance == 0)
                return line.Distance(pt);
            var first = pt - start;
            var angle = first.AngleTo(pt - line.GetEndPoint(1));
            // When the segment subtends more than 90° at the point, the perpendicular distance to
            // the unbounded line is returned instead of the projected distance.
            return angle > Math.PI / 2 ? pt.DistanceTo(pt.ProjectionTo(line)) : distance;
        }

        /// <summary> 点是否在线上 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OnRoomLines(this XYZ pt, XYZ normal, List<Line> lines)
        {
            foreach (var line in lines)
            {
                var projection = (line.Project(pt)).XYZPoint - pt;
                // Matches when the point lies within 0.005 ft of a line and the offset to it is
                // zero, or parallel or antiparallel to normal.
                if (projection.GetLength() < 0.005 && (projection.IsZeroLength() || projection.NormalizeEx().IsSameNormal(normal)))
                    return true;
            }
            return false;
        }

        /// <summary> 点是否在线上 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OnLines(this XYZ pt, List<Line> lines)
        {
            foreach (var line in lines)
            {
                // A distance under 0.003 ft to any segment counts as on the lines; the first match
                // ends the search.
                var projection = pt.DistanceTo((line.Project(pt)).XYZPoint);
                if (projection < 0.003)
                    return true;
            }
            return false;
        }

        /// <summary> 点是否在线上 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OnLine(this XYZ pt, Line line)
        {
            // Any of three checks at 0.0003 ft is enough: distance to the line, or distance to
            // either endpoint.
            if (line.Distance(pt) < 0.0003) return true;
            if (pt.DistanceTo(line.GetEndPoint(0)) < 0.0003) return true;
            if (pt.DistanceTo(line.GetEndPoint(1)) < 0.0003) return true;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNearTo(this XYZ dr1, XYZ dr2, int flag)
        {
            // This is a box test on each axis, not a Euclidean distance; for example, flag 2
            // allows 2/304.8 ≈ 0.00656 ft on each axis.
            var x1 = dr1.X; var y1 = dr1.Y; var z1 = dr1.Z; var x2 = dr2.X; var y2 = dr2.Y; var z2 = dr2.Z; bool result;
            switch (flag)
            {
                case 0: result = Math.Abs(x1 - x2) < 0.0003 && Math.Abs(y1 - y2) < 0.0003 && Math.Abs(z1 - z2) < 0.0003; break;
                // Flag 1 uses a tolerance of 1.5% of dr1's length on each axis.
                case 1: result = Math.Abs(x1 - x2) < dr1.GetLength() * 0.015 && Math.Abs(y1 - y2) < dr1.GetLength() * 0.015 && Math.Abs(z1 - z2) < dr1.GetLength() * 0.015; break;
                default: result = Math.Abs(x1 - x2) < flag / 304.8 && Math.Abs(y1 - y2) < flag / 304.8 && Math.Abs(z1 - z2) < flag / 304.8; break;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ ToZero(this XYZ pt)
        {
            return new XYZ(pt.X, pt.Y, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ ToLevel(this XYZ pt, double z)
        {
            return new XYZ(pt.X, pt.Y, z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSameNormal(this XYZ normal1, XYZ normal2)
        {
            // Both vectors are normalized, so length is ignored and parallel or antiparallel
            // vectors within 0.0003 per axis count as the same.
            var normal = normal1.Normalize();
            return 
                normal.IsNearTo(normal2.Normalize(), 0) ||
                normal.IsNearTo(-normal2.Normalize(), 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ ProjectionTo(this XYZ pt, Line line)
        {
            var pt2 = line.GetEndPoint(0);
            // Projecting onto an unbound copy gives the foot of the perpendicular even when it
            // lies beyond the segment's ends.
            var unbound = Line.CreateUnbound(pt2, line.Direction);
            return unbound.Project(pt).XYZPoint;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetIntersection(this Line line1, Line line2)
        {
            var result = line1.Intersect(line2, out IntersectionResultArray results);
            // When the lines do not overlap, the average of all four endpoints is returned instead
            // of an intersection point.
            return result == SetComparisonResult.Overlap ? results.get_Item(0).XYZPoint :
                new XYZ((line1.GetEndPoint(0).X + line1.GetEndPoint(1).X + line2.GetEndPoint(0).X + line2.GetEndPoint(1).X) / 4,
                (line1.GetEndPoint(0).Y + line1.GetEndPoint(1).Y + line2.GetEndPoint(0).Y + line2.GetEndPoint(1).Y) / 4,
                 (line1.GetEndPoint(0).Z + line1.GetEndPoint(1).Z + line2.GetEndPoint(0).Z + line2.GetEndPoint(1).Z) / 4);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ NearToPts(this XYZ pt, List<XYZ> points, XYZ normal)
        {
            // Same nearest search as NearToPt: an empty list gives the origin, and the first of
            // tied points wins.
            var dis = double.MaxValue;
            var ptResult = new XYZ();
            foreach (var p in points)
            {
                var distance = pt.DistanceTo(p);
                if (distance < dis)
                {
                    dis = distance;
                    ptResult = p;
                }
            }
            return ptResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool InRegion(this XYZ pt, List<XYZ> pts, XYZ normal)
        {
            var normals = new List<XYZ>();
            foreach (var p in pts)
            {
                // A point that coincides with any vertex counts as inside straight away.
                if (p.IsNearTo(pt, 0)) return true;
                normals.Add((p - pt).Normalize());
            }
            // Each direction from pt to a vertex gets an angle measured against the direction to
            // the first vertex.
            var angles = normals.Select(n => n.GetAngle(normals.First(), normal)).ToList();
            var sum = 0.0;
            for (var i = 0; i < angles.Count; i++)
            {
                var delta = angles[(i + 1) % angles.Count] - angles[i];
                // Wraps each step into the range −π to π, so each turn is counted along the
                // shorter way around.
                if (delta > Math.PI) delta -= 2 * Math.PI;
                else if (delta < -Math.PI) delta += 2 * Math.PI;
                sum += delta;
            }
            // A winding test: for a point inside a square the four steps add up to about ±2π, and
            // for a point outside they add up to about 0. The vertices must be listed in order
            // around the boundary.
            return Math.Abs(sum) > Math.PI;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quartile Getquartile(this XYZ normal, View view)
        {
            var isFlatted = false;
            if (view is ViewPlan vp)
                isFlatted = vp.ViewDirection.IsNearTo(normal, 1) || vp.ViewDirection.IsNearTo(-normal, 1);
            else
            {
                var origin = new XYZ(0, 0, view.Origin.Z);
                var transform = origin.GetTransFormToXY(view.ViewDirection);
                var pt = normal.TransformTo(transform);
                isFlatted = pt.Z < 0.0003 && pt.X > 0.0003 && pt.Y > 0.0003;
            }
            // An up direction near world Y overrides the tests above, so Quartile.One is returned.
            if (view.UpDirection.IsNearTo(XYZ.BasisY, 1)) isFlatted = false;
            if (isFlatted)
            {
                var p = normal.TransformTo(new XYZ(0, 0, 0).GetTransFormToXY(new List<XYZ> { XYZ.BasisX - new XYZ(0, 0, view.RightDirection.Z), new XYZ(0, 0, 1) }));
                var x = p.X;
                var y = p.Y;
                p = normal.TransformTo(new XYZ(0, 0, 0).GetTransFormToXY(new List<XYZ> { XYZ.BasisY - new XYZ(0, 0, view.RightDirection.Z), new XYZ(0, 0, 1) }));
                // The signs of the ratios from two local frames choose a quadrant pair, and the
                // sign of the normal's Z picks within that pair.
                if (y != 0 && p.Y != 0)
                {
                    var r = x / y;
                    var r2 = p.X / p.Y;
                    if (r > 0 && r2 > 0) return normal.Z > 0 ? Quartile.One : Quartile.Two;
                    else if (r < 0 && r2 > 0) return normal.Z > 0 ? Quartile.Two : Quartile.One;
                    else if (r > 0 && r2 < 0) return normal.Z > 0 ? Quartile.Three : Quartile.Fourth;
                    else return normal.Z > 0 ? Quartile.Fourth : Quartile.Three;
                }
                else if (y == 0)
                {
                    return x > 0 ? Quartile.One : Quartile.Three;
                }
                else if (p.Y == 0)
                {
                    return p.X > 0 ? Quartile.One : Quartile.Three;
                }
            }
            // Directions that are not flat, and the cases not handled above, default to
            // Quartile.One.
            return Quartile.One;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Quartile Getquartile(this XYZ normal, XYZ rightDirection, XYZ upDirection)
        {
            var isFlatted = false;
            // The frame comes from the right direction when up is near world Z, and from the up
            // direction otherwise; flat means local Z under 0.0003 with positive X and Y.
            if (upDirection.IsNearTo(new XYZ(0, 0, 1), 1))
            {
                var transform = new XYZ(0, 0, 0).GetTransFormToXY(rightDirection, 0);
                var pt = normal.TransformTo(transform);
                isFlatted = pt.Z < 0.0003 && pt.X > 0.0003 && pt.Y > 0.0003;
            }
            else
            {
                var transform = new XYZ(0, 0, 0).GetTransFormToXY(upDirection, 1);
                var pt = normal.TransformTo(transform);
                isFlatted = pt.Z < 0.0003 && pt.Y > 0.0003 && pt.X > 0.0003;
            }
            var right = rightDirection;
            if (isFlatted)
            {
                // The same ratio-sign classification as the view overload, using the right
                // direction's Z.
                var p = normal.TransformTo(new XYZ(0, 0, 0).GetTransFormToXY(new List<XYZ> { XYZ.BasisX - new XYZ(0, 0, right.Z), new XYZ(0, 0, 1) }));
                var x = p.X;
                var y = p.Y;
                p = normal.TransformTo(new XYZ(0, 0, 0).GetTransFormToXY(new List<XYZ> { XYZ.BasisY - new XYZ(0, 0, right.Z), new XYZ(0, 0, 1) }));
                if (y != 0 && p.Y != 0)
                {
                    var r = x / y;
                    var r2 = p.X / p.Y;
                    if (r > 0 && r2 > 0) return normal.Z > 0 ? Quartile.One : Quartile.Two;
                    else if (r < 0 && r2 > 0) return normal.Z > 0 ? Quartile.Two : Quartile.One;
                    else if (r > 0 && r2 < 0) return normal.Z > 0 ? Quartile.Three : Quartile.Fourth;
                    else return normal.Z > 0 ? Quartile.Fourth : Quartile.Three;
                }
                else if (y == 0)
                {
                    return x > 0 ? Quartile.One : Quartile.Three;
                }
                else if (p.Y == 0)
                {
                    return p.X > 0 ? Quartile.One : Quartile.Three;
                }
            }
            return Quartile.One;
        }
    }
}
