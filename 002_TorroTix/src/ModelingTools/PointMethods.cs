using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

namespace ModelingTools
{
    /// <summary>
    /// PointMethod
    /// </summary>
    internal static class PointMethods
    {
        /// <summary>
        /// Returns the distance between two screen points
        /// </summary>
        /// <param name="pt1">pt1</param>
        /// <param name="pt2">pt2</param>
        /// <returns>distance</returns>
        public static double DistanceTo(this System.Drawing.Point pt1, System.Drawing.Point pt2)
        {
            // Plain Euclidean distance in pixels; for example (0,0) to (3,4) gives 5.
            double distance = Math.Sqrt(Math.Pow(pt1.X - pt2.X, 2) + Math.Pow(pt1.Y - pt2.Y, 2));
            return distance;
        }

        /// <summary>
        /// ToRevitPt
        /// </summary>
        /// <param name="ptScreen">ptScreen</param>
        /// <param name="uiDoc">uiDoc</param>
        /// <returns>XYZ</returns>
        public static XYZ ToRevitPt(
            this System.Drawing.Point ptScreen,
            UIDocument uiDoc)
        {
            // Maps a screen pixel into model space through the active view's zoom rectangle. Only
            // the UI view of the active view is used; if it is not among the open UI views the
            // result is XYZ.Zero, which a caller cannot tell apart from a real origin.
            Document doc = uiDoc.Document;
            UIView uiView = null;
            IList<UIView> uiViews = uiDoc.GetOpenUIViews();

            foreach (UIView uiview in uiViews)
            {
                if (uiview.ViewId == uiDoc.ActiveView.Id)
                {
                    uiView = uiview;
                    break;
                }
            }
            if (uiView == null)
            {
                return XYZ.Zero;
            }
            View view = doc.GetElement(uiView.ViewId) as View;

            Autodesk.Revit.DB.Transform _invTransform = view.GetViewTransform().Inverse;
            Autodesk.Revit.DB.Rectangle _screenRect = uiView.GetWindowRectangle();

            // The window edges are sorted so min and max hold whichever way round the rectangle
            // reports them.
            double _xmin = _screenRect.Left <= _screenRect.Right ? _screenRect.Left : _screenRect.Right;
            double _xmax = _screenRect.Left > _screenRect.Right ? _screenRect.Left : _screenRect.Right;
            double _ymin = _screenRect.Bottom <= _screenRect.Top ? _screenRect.Bottom : _screenRect.Top;
            double _ymax = _screenRect.Bottom > _screenRect.Top ? _screenRect.Bottom : _screenRect.Top;

            IList<XYZ> _corners = uiView.GetZoomCorners(); // this is in model coordinates

            // The inverse of GetViewTransform maps model points into view axes, so X and Y here
            // are measured along the view's right and up directions.
            Autodesk.Revit.DB.XYZ _v1 = _invTransform.OfPoint(_corners[0]);
            Autodesk.Revit.DB.XYZ _v2 = _invTransform.OfPoint(_corners[1]);

            double _yw = Math.Abs(_v1.Y - _v2.Y);
            double _xw = Math.Abs(_v1.X - _v2.X);
            // Ratios are pixels per model foot. Example: a 1000-pixel-wide window showing 50 feet
            // gives 20, so a click 100 pixels right of centre moves 5 feet along RightDirection.
            double _yratio = Math.Abs(_ymax - _ymin) / _yw;
            double _xratio = Math.Abs(_xmax - _xmin) / _xw;

            XYZ xyzTruecoord = null;

            XYZ centerXYZ = (_corners[0] + _corners[1]) / 2;
            double xOff = ptScreen.X - (_xmin + _xmax) / 2;
            xyzTruecoord = centerXYZ + view.RightDirection * xOff / _xratio;
            // Screen Y grows downward while UpDirection points up, hence the negated offset.
            double yOff = ptScreen.Y - (_ymin + _ymax) / 2;
            xyzTruecoord = xyzTruecoord + view.UpDirection * (-yOff) / _yratio;

            // Moves the point along ViewDirection by half the value of the VIEWER_BOUND_OFFSET_FAR
            // parameter.
            xyzTruecoord += view.ViewDirection * view.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR).AsDouble() / 2;


            return xyzTruecoord;
        }

        /// <summary>
        /// ToWindowsPt
        /// </summary>
        /// <param name="pointInRevit">pointInRevit</param>
        /// <param name="uiDoc">uiDoc</param>
        /// <returns></returns>
        public static System.Drawing.Point ToWindowsPt(
            this XYZ pointInRevit,
            UIDocument uiDoc)
        {
            // Inverse of ToRevitPt through the same zoom rectangle. Returns Point.Empty when the
            // active view has no open UI view.
            Document doc = uiDoc.Document;
            UIView uiView = null;
            IList<UIView> uiViews = uiDoc.GetOpenUIViews();
            foreach (UIView uiview in uiViews)
            {
                if (uiview.ViewId == uiDoc.ActiveView.Id)
                {
                    uiView = uiview;
                    break;
                }
            }
            if (uiView == null)
            {
                return System.Drawing.Point.Empty;
            }
            View view = doc.GetElement(uiView.ViewId) as View;
            Autodesk.Revit.DB.Transform _transform = view.GetViewTransform().Inverse;
            IList<XYZ> _corners = uiView.GetZoomCorners();
            Autodesk.Revit.DB.Rectangle _screenRect = uiView.GetWindowRectangle();
            Autodesk.Revit.DB.XYZ _screenLeftTop = _transform.OfPoint(_corners[0]);
            Autodesk.Revit.DB.XYZ _screenRightBottom = _transform.OfPoint(_corners[1]);


            // Window edges are sorted; the pixel centre is their
            // midpoint.
            double _xmin = _screenRect.Left <= _screenRect.Right ? _screenRect.Left : _screenRect.Right;
            double _xmax = _screenRect.Left > _screenRect.Right ? _screenRect.Left : _screenRect.Right;
            double _ymin = _screenRect.Bottom <= _screenRect.Top ? _screenRect.Bottom : _screenRect.Top;
            double _ymax = _screenRect.Bottom > _screenRect.Top ? _screenRect.Bottom : _screenRect.Top;

            double _yw = Math.Abs(_screenLeftTop.Y - _screenRightBottom.Y);
            double _xw = Math.Abs(_screenLeftTop.X - _screenRightBottom.X);
            double _yratio = Math.Abs(_ymax - _ymin) / _yw;
            double _xratio = Math.Abs(_xmax - _xmin) / _xw;

            // Offsets from the zoom centre in view axes, scaled to pixels; _v is negated because
            // screen Y grows downward.
            double _u = (double)(_transform.OfPoint(pointInRevit).X - _transform.OfPoint((_corners[0] + _corners[1]) / 2).X) * _xratio;
            double _v = (double)(_transform.OfPoint(pointInRevit).Y - _transform.OfPoint((_corners[0] + _corners[1]) / 2).Y) * _yratio * (-1);

            System.Drawing.Point _pt = System.Drawing.Point.Empty;
            // Rounded to the nearest pixel before the cast to int.
            _pt.X = (int)(Math.Round(((_xmin + _xmax) / 2 + _u), 0));
            _pt.Y = (int)(Math.Round(((_ymin + _ymax) / 2 + _v), 0));


            return _pt;
        }

        /// <summary>
        /// GetAngle
        /// </summary>
        /// <param name="normal1">normal1</param>
        /// <param name="normal2">normal2</param>
        /// <param name="viewNormal">viewNormal</param>
        /// <returns>angle</returns>        
        public static double GetAngle(this XYZ normal1, XYZ normal2, XYZ viewNormal)
        {

            Quartile quartile = viewNormal.Getquartile(normal1, normal2);
            // AngleTo gives 0 to π radians with no sense of turn; the turn is decided below.
            double angle = normal1.AngleTo(normal2);


            // Counts as clockwise only when viewNormal × normal1 equals normal2 within tolerance,
            // which needs perpendicular unit vectors; every other pair gets 360 minus the angle.
            // Example: a 90° angle reads 90 when the cross product matches, otherwise 270.
            bool iscw = viewNormal.CrossProduct(normal1).IsAlmostEqualTo(normal2);
            double anglecw = angle / System.Math.PI * 180;
            return iscw ? anglecw : 360 - anglecw;

        }


        /// <summary>
        /// Contain
        /// </summary>
        /// <param name="directions">directions</param>
        /// <param name="direction">direction</param>
        /// <param name="flag">flag</param>
        /// <returns>xyz</returns>
        public static bool Contain(this List<XYZ> directions, XYZ direction, int flag)
        {
            // True on the first direction matching under IsNearTo with flag decimals; an empty
            // list gives false.
            foreach (XYZ xyz in directions)
            {
                if (xyz.IsNearTo(direction, flag))
                    return true;

            }
            return false;

        }

        /// <summary>
        /// Returns the shortest distance between a point and a line
        /// </summary>
        /// <param name="pt">origin point</param>
        /// <param name="line">circuit line</param>
        /// <param name="extend">whether to lengthen the line</param>
        /// <returns>shortest distance</returns>
        public static double DistanceToLine(this XYZ pt, Line line, bool extend)
        {
            // Extend splits the length over both ends, so 10 adds 5 feet at each end.
            if (extend)
            {
                line = line.Extend(10);
            }

            XYZ p1 = line.GetEndPoint(0);
            XYZ p2 = line.GetEndPoint(1);

            // pt must not coincide with either endpoint, since CreateBound rejects lines shorter
            // than the API's short-curve tolerance.
            Line line1 = Line.CreateBound(pt, p1);
            Line line2 = Line.CreateBound(pt, p2);
            Line line3 = Line.CreateBound(p1, p2);

            // Law of cosines: x is the distance from p1 to pt's foot on the line. Example: p1
            // (0,0,0), p2 (10,0,0), pt (3,4,0) gives x = (100+25-65)/20 = 3 and d = √(25-9) = 4.
            double x = (line3.Length * line3.Length + line1.Length * line1.Length - line2.Length * line2.Length) / (2 * line3.Length);  //x = (a*a+b*b-c*c)/2a
            // When the foot falls outside the segment, the nearer endpoint distance is returned
            // instead of the perpendicular.
            if (x < 0 || x > line3.Length)
            {
                double distance1 = line1.Length;
                double distance2 = line2.Length;

                return distance1 <= distance2 ? distance1 : distance2;

            }
            else
            {
                double d = Math.Sqrt(line1.Length * line1.Length - x * x);
                return d;
            }

        }


        /// <summary>
        /// Determine if the point is on the lines enclosed and coplanar
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="normal">coplanar face normal</param>
        /// <param name="lines">lines</param>
        /// <returns>flag</returns>
        public static bool OnRoomLines(this XYZ pt, XYZ normal, List<Line> lines)
        {
            foreach (Line line in lines)
            {
                // Only lines lying in the plane of normal count, that is with |direction · normal|
                // under 0.01.
                if (Math.Abs(line.Direction.DotProduct(normal)) < 0.01)
                {
                    XYZ projectpt = pt.ProjectionTo(line);
                    // pt must equal its projection within the API tolerance, and the projection
                    // must lie within 0.01 foot of the bound segment, not just its extension.
                    if (pt.IsAlmostEqualTo(projectpt) && line.Distance(projectpt) < 0.01)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether the point is on the circuit line
        /// </summary>
        /// <param name="pt">origin point</param>
        /// <param name="lines">circuit line</param>
        /// <returns>flag</returns>
        public static bool OnLines(this XYZ pt, List<Line> lines)
        {
            foreach (Line line in lines)
            {
                if (pt.OnLine(line))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns whether the point is on a circuit
        /// </summary>
        /// <param name="pt">origin point</param>
        /// <param name="line">circuit line</param>
        /// <returns>flag</returns>
        public static bool OnLine(this XYZ pt, Line line)
        {
            XYZ p1 = line.GetEndPoint(0);
            XYZ p2 = line.GetEndPoint(1);
            // Same precondition as DistanceToLine: pt may not coincide with an endpoint.
            Line line1 = Line.CreateBound(pt, p1);
            Line line2 = Line.CreateBound(pt, p2);
            Line line3 = Line.CreateBound(p1, p2);
            double x = (line3.Length * line3.Length + line1.Length * line1.Length - line2.Length * line2.Length) / (2 * line3.Length);  //x = (a*a+b*b-c*c)/2a
            // v is the squared perpendicular distance.
            double v = line1.Length * line1.Length - x * x;

            // Tolerance is 1/32 foot perpendicular (v up to 1/1024). The two distance checks keep
            // pt between the endpoints; the endpoints themselves count as on the line.
            return v <= 1.0 / 32 * 1.0 / 32 && p1.DistanceTo(p2) >= pt.DistanceTo(p1) && p1.DistanceTo(p2) >= pt.DistanceTo(p2);
        }

        /// <summary>
        /// IsNearTo
        /// </summary>
        /// <param name="dr1">normal of face1</param>
        /// <param name="dr2">normal of face1</param>
        /// <param name="flag">how many cases to flag</param>
        /// <returns>normal </returns>
        public static bool IsNearTo(this XYZ dr1, XYZ dr2, int flag)
        {

            // Components are compared by absolute value, so (1,0,0) and (-1,0,0), or any sign flip
            // per axis, count as near.
            double[] array = { dr1.X, dr1.Y, dr1.Z, dr2.X, dr2.Y, dr2.Z };
            int[] round = new int[array.Length];
            int max = 0;

            // flag 0 picks the decimals from the largest positive integer part: unit vectors give
            // max 0, one digit, (1+2)*2 = 6 decimals; a component of 12 gives (2+2)*2 = 8.
            if (flag == 0)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    max = (int)array[i] > max ? (int)array[i] : max;
                }
                flag = (max.ToString().Length + 2) * 2;
            }

            for (int i = 0; i < array.Length; i++)
            {
                // Each component is scaled by 10^flag and rounded; vectors match only if all three
                // rounded pairs are equal.
                round[i] = (int)Math.Round(Math.Abs(array[i]) * Math.Pow(10, flag));
            }
            return round[0] == round[3] && round[1] == round[4] && round[2] == round[5];
        }


        /// <summary>
        /// Normalized to XOZ plane
        /// </summary>
        /// <param name="pt">point</param>
        /// <returns>point of XOZ</returns>
        public static XYZ ToZero(this XYZ pt)
        {
            // Drops Y, not Z: the point is flattened onto the XOZ plane.
            return new XYZ(pt.X, 0, pt.Z);

        }


        /// <summary>
        /// Normalized to specific elevation
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="z">height</param>
        /// <returns>point</returns>
        public static XYZ ToLevel(this XYZ pt, double z)
        {
            XYZ xYZ = new XYZ(pt.X, pt.Y, z);
            return xYZ;

        }

        /// <summary>
        /// Determine whether the direction is the same (down and line normal) independent of the positive and negative
        /// </summary>
        /// <param name="normal1">normal1</param>
        /// <param name="normal2">normal2</param>
        /// <returns>flag</returns>
        public static bool IsSameNormal(this XYZ normal1, XYZ normal2)
        {
            XYZ xyz = new XYZ(0, 0, 0);
            // True for equal or opposite vectors within the API tolerance; the zero vector minus
            // normal2 is the reversed normal.
            if (normal1.IsAlmostEqualTo(normal2) || normal1.IsAlmostEqualTo(xyz.Subtract(normal2)))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns a vertical drop shadow of the point onto the line
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="line">line</param>
        /// <returns>intersection xyz</returns>
        public static XYZ ProjectionTo(this XYZ pt, Line line)
        {
            XYZ direction = line.Direction;
            // Projects onto the unbounded line, so the result can lie beyond either endpoint.
            Line unbound = Line.CreateUnbound(line.GetEndPoint(0), direction);
            XYZ projection = unbound.Project(pt).XYZPoint;
            return projection;
        }

        /// <summary>
        /// Returns line intersection
        /// </summary>
        /// <param name="line1">line1</param>
        /// <param name="line2">line2</param>
        /// <returns>intersection xyz</returns>
        public static XYZ GetIntersection(this Line line1, Line line2)
        {
            IntersectionResultArray msg;
            SetComparisonResult slt = line2.Intersect(line1, out msg);
            if (msg == null || msg.IsEmpty)
            {
                return null;
            }
            IntersectionResult ret = msg.get_Item(0);
            XYZ xyz = ret.XYZPoint;

            // Only a single-point Overlap counts, with the point within 0.01 foot of both bound
            // lines; collinear lines report Subset, Superset or Equal and give null.
            bool v = (slt == SetComparisonResult.Overlap
                        && line1.Distance(xyz) < 0.01
                        && line2.Distance(xyz) <= 0.01);
            return v ? xyz : null;
        }


        /// <summary>
        /// Returns the point closest to the target point from the set of points
        /// </summary>
        /// <param name="pt">target point</param>
        /// <param name="points">set of points</param>
        /// <param name="normal">normal</param>
        /// <returns>The closest point for the target point</returns>
        public static XYZ NearToPts(this XYZ pt, List<XYZ> points, XYZ normal)
        {
            // Falls back to the first point when none qualifies; First throws on an empty list.
            double min = double.MaxValue;
            XYZ res = points.First<XYZ>();
            foreach (var p in points)
            {
                Line line = Line.CreateBound(p, pt);
                // A candidate must lie in the plane through pt with this normal (|direction ·
                // normal| at most 1/1024) and be strictly nearer than the best so far, so the
                // first of equally near points wins. No point may coincide with pt, since
                // CreateBound rejects it.
                bool v = (Math.Abs(line.Direction.DotProduct(normal)) <= 1.0 / 32 * 1.0 / 32 && line.Length < min);
                if (v)
                {
                    res = p;
                    min = line.Length;
                }
            }
            return res;

        }

        /// <summary>
        /// Whether the point is within a given set of points
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="pts">set of points</param>
        /// <param name="normal">normal</param>
        /// <returns>flag</returns>
        public static bool InRegion(this XYZ pt, List<XYZ> pts, XYZ normal)
        {

            double testAngle = 0;
            int index = 0;
            foreach (var item in pts)
            {

                Line line = Line.CreateBound(item, pt);
                // Any point out of the plane, or within 1/1024 foot of pt, ends the test at once
                // with true.
                bool v = (Math.Abs(line.Direction.DotProduct(normal)) > 1.0 / 32 * 1.0 / 32 || line.Length < 1.0 / 32 * 1.0 / 32);
                if (v)
                {
                    return true;
                }


                // Adds the angle at pt between the rays towards item and towards the previous
                // vertex.
                XYZ prev = pts[(index + pts.Count - 1) % pts.Count];
                index++;
                double angle = line.Direction.AngleTo((pt - prev).Normalize());

                testAngle += angle;

            }
            // The sum in degrees must lie within π/180 (about 0.0175) of 360.
            bool v1 = (Math.Abs(360 - (180 / Math.PI) * testAngle) < 1 * Math.PI / 180);
            // pt equal to the first point is excluded.
            return v1 && !pt.IsAlmostEqualTo(pts.First<XYZ>());

        }


        /// <summary>
        /// Computes the cadastral quadrant of a normal upper elevation plane
        /// </summary>
        /// <param name="normal">plane normal</param>
        /// <param name="view">section</param>
        /// <returns>quartile</returns>
        public static Quartile Getquartile(this XYZ normal, Autodesk.Revit.DB.View view)
        {
            XYZ right = view.RightDirection;
            XYZ up = view.UpDirection;

            double n1 = normal.DotProduct(right);
            double n2 = normal.DotProduct(up);

            // NULL unless normal equals right × up normalized and right equals up ×
            // ViewDirection within tolerance.
            bool v = !normal.IsAlmostEqualTo(right.CrossProduct(up).Normalize()) || !right.IsAlmostEqualTo(up.CrossProduct(view.ViewDirection));
            if (v)
            {
                return Quartile.NULL;
            }
            // Sign tests run in order Q1, Q2, Q3, Q4, so a zero component goes to the earliest
            // match. Q2 is right and down; for example n1 = 0.7, n2 = -0.7 gives Q2.
            bool f1 = n1 >= 0 && n2 >= 0;
            if (f1)
            {
                return Quartile.Q1;
            }
            bool v1 = n1 >= 0 && n2 <= 0;
            if (v1)
            {
                return Quartile.Q2;
            }
            bool v2 = n1 <= 0 && n2 <= 0;
            if (v2)
            {
                return Quartile.Q3;
            }
            bool v3 = n1 <= 0 && n2 >= 0;
            if (v3)
            {
                return Quartile.Q4;
            }
            return Quartile.NULL;


        }

        /// <summary>
        /// Computes the quadrant of a normal given by the specified orientation and height
        /// </summary>
        /// <param name="normal">plane normal</param>
        /// <param name="rightDirection">the axis of dirction for now the surface is located in the upper quadrant of the normal</param>
        /// <param name="upDirection">height direction</param>
        /// <returns>quartile</returns>
        public static Quartile Getquartile(this XYZ normal, XYZ rightDirection, XYZ upDirection)
        {
            XYZ right = rightDirection;
            XYZ up = upDirection;

            double n1 = normal.DotProduct(right);
            double n2 = normal.DotProduct(up);

            // NULL unless normal equals right × up normalized and right equals up × (right × up),
            // which holds for perpendicular unit right and up.
            bool v = !normal.IsAlmostEqualTo(right.CrossProduct(up).Normalize()) || !right.IsAlmostEqualTo(up.CrossProduct(right.CrossProduct(up)));
            if (v)
            {
                return Quartile.NULL;
            }
            // Same quadrant order and zero handling as the view overload.
            bool f1 = n1 >= 0 && n2 >= 0;
            if (f1)
            {
                return Quartile.Q1;
            }
            bool v1 = n1 >= 0 && n2 <= 0;
            if (v1)
            {
                return Quartile.Q2;
            }
            bool v2 = n1 <= 0 && n2 <= 0;
            if (v2)
            {
                return Quartile.Q3;
            }
            bool v3 = n1 <= 0 && n2 >= 0;
            if (v3)
            {
                return Quartile.Q4;
            }
            return Quartile.NULL;
        }


    }
}
