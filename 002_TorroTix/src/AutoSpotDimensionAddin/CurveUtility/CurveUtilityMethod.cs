/*
 * Geometry helpers on Revit curves and points, each working on its own: point-on-curve and
 * collinearity tests, endpoint intersection, chord splitting, Z translation, end trimming,
 * offsets, text output, and conversions between arcs and bulge values. A bulge here is the tangent
 * of a quarter of an arc's signed sweep angle, as GetBulge computes it. GetRadiusWithBulge,
 * GetCenterWithBulge and GetArcInfoWithBulge rebuild the radius, centre and end angles from two
 * points and such a value. Distance tests use fixed 0.0001 tolerances or
 * ElementAddInManager.DeviationPrecision.
 */
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AutoSpotDimensionAddin.CurveUtility
{
    public static class CurveUtilityMethod
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Curve GetUnBoundCurve(Curve input)
        {
            // Working on a clone leaves the caller's curve bound. An unbound line runs infinitely
            // both ways, and an unbound arc is its full circle.
            Curve returnValue = input.Clone();
            if (returnValue.IsBound)
            {
                returnValue.MakeUnbound();
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfPointOnCurve(Curve inputCurve, XYZ inputPoint, bool ifBound = true)
        {
            // In both modes the point must lie within 0.0001 of the bound curve; ifBound only
            // decides how its parameter is then judged.
            if (inputCurve.Distance(inputPoint) > 0.0001)
            {
                return false;
            }

            // Normalized parameters run from 0 at the start to 1 at the end.
            var useParameter = inputCurve.ComputeNormalizedParameter(inputCurve.Project(inputPoint).Parameter);
            if (ifBound)
            {
                // 检测点是否在曲线段上 
                if (0.0001 < useParameter && useParameter < 1.00001 - 0.0001)
                {
                    // Points within 0.0001 of either end in normalized parameter count as off the
                    // segment, so the open range is 0.0001 to 0.99991. Example: on a 10-unit line,
                    // a point 0.0005 from the start sits at 0.00005 and returns false.
                    return true;
                }
            }
            else
            {
                Curve inputCurveUnBoundCurve = GetUnBoundCurve(inputCurve);
                IntersectionResult foundIntersectionResult = inputCurveUnBoundCurve.Project(inputPoint);
                if (foundIntersectionResult == null)
                {
                    return false;
                }
                else
                {
                    var useParaFound = foundIntersectionResult.Parameter;
                    // The projection onto the unbound curve is accepted when its parameter lies
                    // within plus or minus 10,000,000.
                    if (-1d * (1000 * 10000) < useParaFound && useParaFound < 1000 * 10000)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfTwoBoundLineIsSameLine(Line inputOne, Line inputTwo)
        {
            // Lines pointing the same way or opposite ways go on to a position test; any other
            // pair gives false.
            if (inputOne.Direction.IsAlmostEqualTo(inputTwo.Direction))
            {
                // Projection onto the bound second line lands on its nearest point, so the test
                // holds only when the first line's start lies on the second segment. Example:
                // (0,0)-(1,0) against (5,0)-(6,0) projects to (5,0), which is 5 away, so the
                // result is false although both lie on one line.
                var uSonPonit = inputTwo.Project(inputOne.GetEndPoint(0)).XYZPoint;
                if (uSonPonit.DistanceTo(inputOne.GetEndPoint(0)) < 0.0001)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (inputOne.Direction.IsAlmostEqualTo(inputTwo.Direction.Negate()))
            {
                var uSonPonit = inputTwo.Project(inputOne.GetEndPoint(0)).XYZPoint;
                if (uSonPonit.DistanceTo(inputOne.GetEndPoint(0)) < 0.0001)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryGetIntersectionPoint(Curve inputCurveOne, Curve inputCurveTwo, out XYZ interectionPoint)
        {
            // The result is inspected only when Intersect reports Equal. The four end pairings are
            // then tried in order: start-start, start-end, end-start, end-end. The first pair
            // closer than DeviationPrecision returns the second curve's end.
            var foundResult = inputCurveOne.Intersect(inputCurveTwo);
            if (foundResult == SetComparisonResult.Equal)
            {
                if (inputCurveOne.GetEndPoint(0).DistanceTo(inputCurveTwo.GetEndPoint(0)) < ElementAddInManager.DeviationPrecision)
                {
                    interectionPoint = inputCurveTwo.GetEndPoint(0);
                    return true;
                }

                if (inputCurveOne.GetEndPoint(0).DistanceTo(inputCurveTwo.GetEndPoint(1)) < ElementAddInManager.DeviationPrecision)
                {
                    interectionPoint = inputCurveTwo.GetEndPoint(1);
                    return true;
                }

                if (inputCurveOne.GetEndPoint(1).DistanceTo(inputCurveTwo.GetEndPoint(0)) < ElementAddInManager.DeviationPrecision)
                {
                    interectionPoint = inputCurveTwo.GetEndPoint(0);
                    return true;
                }

                if (inputCurveOne.GetEndPoint(1).DistanceTo(inputCurveTwo.GetEndPoint(1)) < ElementAddInManager.DeviationPrecision)
                {
                    interectionPoint = inputCurveTwo.GetEndPoint(1);
                    return true;
                }

                interectionPoint = null;
                return false;
            }
            // Overlap, like every other result, gives false with a null point.
            if (foundResult == SetComparisonResult.Overlap)
            {
                interectionPoint = null;
                return false;
            }

            interectionPoint = null;
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Curve> SplitOneCurve(Curve inputCurve, double useLength)
        {
            // 分割曲线并使具有指定长度
            List<Curve> trees = new List<Curve>();
            // l_temp and l_temp_next are lengths along the curve, turned into normalized
            // parameters by dividing by ApproximateLength, and each step yields a straight chord.
            // Example: length 10 and useLength 4 give chords 0-4, 4-8 and 8-10.
            double l_temp = 0;
            double l_temp_next = 0;
            bool continued = true;
            while (continued)
            {
                l_temp_next = l_temp + useLength;

                // The last step is clamped to the curve's end, and the loop stops after this
                // chord.
                if (l_temp_next > inputCurve.ApproximateLength)
                {
                    l_temp_next = inputCurve.ApproximateLength;
                    continued = false;
                }
                var startPoint = inputCurve.ComputeDerivatives(l_temp / inputCurve.ApproximateLength, true).Origin;
                var endPoint = inputCurve.ComputeDerivatives(l_temp_next / inputCurve.ApproximateLength, true).Origin;
                // Chords shorter than 0.0001 are skipped instead of being passed to
                // Line.CreateBound. When no length is left, the loop ends.
                if (startPoint.DistanceTo(endPoint) < 0.0001)
                {
                    if (l_temp_next <= l_temp)
                    {
                        break;
                    }
                    l_temp = l_temp_next;
                    continue;
                }
                Curve curveLine = Line.CreateBound(startPoint, endPoint);
                l_temp = l_temp_next;
                trees.Add(curveLine);
            }

            return trees;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Curve TransformCurveAtZAixs(Curve inputCurve, double moveZValue, bool ifAbsolute = true)
        {
            XYZ task;
            XYZ standarZ = new XYZ(0, 0, 1);
            if (ifAbsolute)
            {
                // Absolute mode shifts by the gap between the target and the start point's Z, so
                // the start lands at moveZValue and the rest of the curve keeps its offset from
                // it. Example: a start Z of 3 and a target of 0 give a shift of -3.
                task = standarZ.Multiply(moveZValue - inputCurve.GetEndPoint(0).Z);
            }
            else
            {
                // Relative mode shifts by moveZValue itself.
                task = standarZ.Multiply(moveZValue);
            }

            Transform useTransform = Transform.CreateTranslation(task);
            return inputCurve.CreateTransformed(useTransform);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line AdjustLineToNearPoint(Line input, XYZ inputPoint)
        {
            // The line end that equals or is nearer to the point is replaced by it, and the other
            // end is kept. Example: (0,0)-(10,0) with point (2,1) gives (2,1)-(10,0). When the
            // distances are equal, the end point is replaced.
            if (inputPoint.IsAlmostEqualToWithErrorCheck(input.GetEndPoint(0))
                || inputPoint.IsAlmostEqualToWithErrorCheck(input.GetEndPoint(1)))
            {
                // 检测到是端点
                if (inputPoint.IsAlmostEqualToWithErrorCheck(input.GetEndPoint(0)))
                {
                    return Line.CreateBound(inputPoint, input.GetEndPoint(1));
                }
                else
                {
                    return Line.CreateBound(input.GetEndPoint(0), inputPoint);
                }
            }
            else
            {
                // 检测距离
                var startDistance = input.GetEndPoint(0).DistanceTo(inputPoint);
                var endDistance = input.GetEndPoint(1).DistanceTo(inputPoint);
                if (startDistance < endDistance)
                {
                    return Line.CreateBound(inputPoint, input.GetEndPoint(1));
                }
                else
                {
                    return Line.CreateBound(input.GetEndPoint(0), inputPoint);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Curve CreateOffsetCurve(Curve curve, double dOffsetDist)
        {
            if (curve is Line)
            {
                Line line = curve as Line;
                XYZ pt = line.Direction;
                // The normal is the direction turned 90° counter-clockwise in XY with Z dropped,
                // so a positive offset moves to the left of the line's direction.
                XYZ normal = new XYZ(-pt.Y, pt.X, 0);
                XYZ newpt = line.GetEndPoint(0) + dOffsetDist * normal.Normalize();
                XYZ offsetDir = line.GetEndPoint(1) - line.GetEndPoint(0);
                // The result is twice the original length and centred on the offset start point.
                // Example: (0,0)-(4,0) offset by 1 gives (-4,1)-(4,1).
                XYZ start = newpt - offsetDir;
                XYZ end = newpt + offsetDir;
                var target = Line.CreateBound(start, end);
                return target;
            }
            else if (curve is Arc)
            {
                Arc arc = curve as Arc;
                var pc = arc.Center;
                XYZ ps = arc.GetEndPoint(0), pe = arc.GetEndPoint(1);
                XYZ ps_new = ps, pe_new = pe, pm;
                bool direction = false;
                // Each arc end moves along its radius from the centre by dOffsetDist, outward for
                // positive values.
                ps_new = ps + (ps - pc).Normalize() * dOffsetDist;
                pe_new = pe + (pe - pc).Normalize() * dOffsetDist;
                XYZ pts = ((ps + pe) / 2);
                // The third point pm lies on the line from the centre through the chord midpoint.
                // direction sets its sign and lenOffset its distance, both chosen by the test
                // below, which compares the moved start with the original start as seen from the
                // end.
                double lenOffset = 0;
                // 外侧凸起
                if (pe.DistanceTo(ps_new) < pe.DistanceTo(ps))
                {
                    direction = true;

                    lenOffset = (pc.DistanceTo(
                                pts) + (dOffsetDist + pc.DistanceTo(pts)) / 2) / 2;
                }
                else
                {
                    lenOffset = pc.DistanceTo(
                                pts) - (dOffsetDist + pc.DistanceTo(pts)) / 2;
                }
                pm = pc + (pts - pc).Normalize() * lenOffset * (direction ? 1 : -1);


                var target = Arc.Create(ps_new, pe_new, pm);
                return target;
            }
            else
            {
                // Only lines and arcs are handled; any other type throws ArgumentException.
                throw new ArgumentException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LineToString(Line line, out string lineString)
        {
            var inputStart = line.GetEndPoint(0);
            var inputEnd = line.GetEndPoint(1);
            lineString = null;

            if (inputStart == null || inputEnd == null)
            {
                return false;
            }

            // The format is start X,Y,Z, then ';', then end X,Y,Z. Example: (0,0,0)-(1,2,3) gives
            // "0,0,0;1,2,3". Numbers use the current culture's default formatting.
            lineString = $"{inputStart.X},{inputStart.Y},{inputStart.Z}" +
                         $";" +
                         $"{inputEnd.X},{inputEnd.Y},{inputEnd.Z}";
            return true;
        }

        /// <summary>
        /// 把数组中的<paramref name="lstLine"/>线对象转化为用字符串表示
        /// </summary>
        /// <param name="lstLine">输入线对</param>
        /// <param name="lstLineString">输出字符串</param>
        /// <returns>转化情况</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LineToString(List<Line> lstLine, out List<string> lstLineString)
        {
            lstLineString = new List<string>();
            foreach (Line p in lstLine)
            {
                // Lines that fail conversion are skipped. The result is true when at least one
                // string was produced, so an empty list gives false.
                if (LineToString(p, out string changeVue))
                {
                    lstLineString.Add(changeVue);
                }
            }

            return lstLineString.Count > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetBulge(XYZ startPoint, XYZ endStart, XYZ centerPt, bool isAnticlockwise)
        {
            // Start and end angles are measured about the centre in XY; their difference divided
            // by 4 is a quarter of the sweep.
            XYZ pc1 = startPoint - centerPt;
            XYZ pc2 = endStart - centerPt;
            double startLine = Math.Atan2(pc1.Y, pc1.X);
            double endLine = Math.Atan2(pc2.Y, pc2.X);
            double angle = endLine - startLine;
            angle /= 4;
            // Counter-clockwise arcs need a positive quarter and clockwise arcs a negative one, so
            // a wrong sign is shifted by π/2, which is a full turn of sweep. Example: start (1,0),
            // end (0,1) and centre at the origin give π/8 and a bulge of about 0.414
            // counter-clockwise. Clockwise they give −3π/8 and about −2.414, the 270° arc.
            if (isAnticlockwise)
            {
                // 左拱弓
                if (angle < 0)
                {
                    angle += Math.PI / 2;
                }
            }
            else
            {
                // 右拱弓
                if (angle > 0)
                {
                    angle -= Math.PI / 2;
                }
            }

            return Math.Tan(angle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetRadiusWithBulge(XYZ startPoint, XYZ endPoint, double dBulge, ref double dRadius)
        {
            // Radius = chord × (1 + b²) / (4b), made positive. Example: chord 2 and bulge 1, a
            // half circle, give radius 1.
            dRadius = startPoint.DistanceTo(endPoint);
            dRadius = dRadius * (1.0 + dBulge * dBulge) / (4.0 * dBulge);
            if (dRadius < 0)
            {
                dRadius = -dRadius;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsAntiClockwise(List<XYZ> loop)
        {
            // Trailing points equal to the first are dropped, so a closed list with a repeated end
            // is treated like the open one.
            int n = loop.Count;
            while (n > 0
                   && loop[n - 1].IsAlmostEqualTo(loop[0]))
            {
                n--;
            }

            if (n < 3)
            {
                throw
                    new System.Exception(
                        "Need at least three vertices to define a plane!");
            }

            // Orientation comes from the cross product of the edges running from the first vertex
            // to its two neighbours; a positive Z means counter-clockwise in XY. Example: (0,0),
            // (1,0), (0,1) gives Z = 1 and true.
            XYZ smallest = loop[0];
            XYZ p = loop[1];
            XYZ q = loop[n - 1];
            XYZ v = p - smallest;
            XYZ w = q - smallest;

            XYZ normal = v.CrossProduct(w);
            // Collinear neighbours give a zero normal, and the result is false.
            if (normal.IsAlmostEqualTo(XYZ.Zero))
            {
                return false;
            }

            return normal.Z > 0; // anti-clockwise, CCW+
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetCenterWithBulge(XYZ sp, XYZ ep, double dBulge, ref XYZ ptCenter)
        {
            double dRadius;
            // distance is half the chord. The radius expression equals half-chord × (1 + b²) /
            // (2b): the same value as GetRadiusWithBulge, but keeping the bulge's sign.
            double distance = XYZ.Distance(sp, ep) / 2.0;
            dRadius = (distance * distance) / (2.0 * distance * dBulge) + distance * dBulge / 2.0;
            double dA;
            dA = Math.Atan(2.0 * dBulge);
            double sweepA = 2.0 * (0.25 * Math.PI - Math.Abs(dA));
            if (dBulge < 0)
            {
                sweepA = -sweepA;
            }

            // The centre is the chord midpoint plus the chord vector turned by angle in XY, scaled
            // by (dRadius − sag) / dRadius.
            double sag = 2 * Math.Sin(sweepA / 2) * dRadius;

            double angle = Math.PI / 2.0 - Math.Abs(sweepA) / 2.0;
            XYZ centPt;
            XYZ dis = ep - sp;
            if (GetBulge(sp, ep, (sp + ep) / 2, false) == dBulge)
            {
                XYZ cen = (ep + sp) / 2.0;

                double x = dis.X * Math.Cos(angle) - dis.Y * Math.Sin(angle);
                double y = dis.X * Math.Sin(angle) + dis.Y * Math.Cos(angle);
                XYZ newVec = new XYZ(x, y, 0);
                centPt = cen + newVec * (dRadius - sag) / dRadius;
            }
            else
            {
                XYZ cen = (sp + ep) / 2.0;

                double x = dis.X * Math.Cos(angle) - dis.Y * Math.Sin(angle);
                double y = dis.X * Math.Sin(angle) + dis.Y * Math.Cos(angle);
                XYZ newVec = new XYZ(x, y, 0);
                centPt = cen + newVec * (dRadius - sag) / dRadius;
            }

            if (dBulge < 0)
            {
                ptCenter = centPt;
            }
            else
            {
                ptCenter = centPt;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetArcInfoWithBulge(XYZ sp, XYZ ep, double dBulge, ref XYZ ptCenter, ref double dRadius,
            ref double dSAngle, ref double dEAngle)
        {
            double distance;
            distance = XYZ.Distance(sp, ep) / 2.0;
            // The radius and centre are worked out the same way as in GetCenterWithBulge.
            dRadius = (distance * distance) / (2.0 * distance * dBulge) + distance * dBulge / 2.0;
            double dA;
            dA = Math.Atan(2.0 * dBulge);
            double sweepA = 2.0 * (0.25 * Math.PI - Math.Abs(dA));
            if (dBulge < 0)
            {
                sweepA = -sweepA;
            }

            double sag = 2 * Math.Sin(sweepA / 2) * dRadius;
            double angle = Math.PI / 2.0 - Math.Abs(sweepA) / 2.0;
            XYZ centPt;
            XYZ dis = ep - sp;
            if (GetBulge(sp, ep, (sp + ep) / 2, false) == dBulge)
            {
                XYZ cen = (ep + sp) / 2.0;

                double x = dis.X * Math.Cos(angle) - dis.Y * Math.Sin(angle);
                double y = dis.X * Math.Sin(angle) + dis.Y * Math.Cos(angle);
                XYZ newVec = new XYZ(x, y, 0);
                centPt = cen + newVec * (dRadius - sag) / dRadius;
            }
            else
            {
                XYZ cen = (sp + ep) / 2.0;

                double x = dis.X * Math.Cos(angle) - dis.Y * Math.Sin(angle);
                double y = dis.X * Math.Sin(angle) + dis.Y * Math.Cos(angle);
                XYZ newVec = new XYZ(x, y, 0);
                centPt = cen + newVec * (dRadius - sag) / dRadius;
            }

            if (dBulge < 0)
            {
                ptCenter = centPt;
            }
            else
            {
                ptCenter = centPt;
            }

            // End angles are measured from the centre in XY with Atan2, in radians from −π to π.
            dSAngle = Math.Atan2(sp.Y - ptCenter.Y, sp.X - ptCenter.X);
            dEAngle = Math.Atan2(ep.Y - ptCenter.Y, ep.X - ptCenter.X);
        }
    }
}
