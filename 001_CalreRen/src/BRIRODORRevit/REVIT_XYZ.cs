/*
 * Geometry helpers over Revit XYZ points and vectors: tolerance-based equality and curve
 * membership, planar and full distance, rotation, angle measured around a normal, and bound lines
 * built from a point and a direction. Two CompareTo overloads order points, either by distance to
 * a curve end or by a chosen sequence of axes, and XyzComparer wraps them as an IComparer<XYZ> for
 * sorting. Tolerance arguments are used as absolute values, and a default of 0 means an exact
 * match.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Microsoft.VisualBasic; // install-package Microsoft.VisualBasic
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using View = Autodesk.Revit.DB.View;
using System.Windows.Forms;
namespace BRIRODORRevit
{
    /// <summary>
    /// 该类修复了XYZ类本身的一些BUG
    /// </summary>
    public static class BrirodorXYZExtend
    {
        /// <summary>
        /// Z轴方向
        /// </summary>
        public static XYZ XYZ_Z => XYZ.BasisZ;

        /// <summary>
        /// 按点到曲线起点（start 为 false 时为终点）的距离比较，近的在前
        /// </summary>
        public static int CompareTo(this XYZ first, XYZ second, Curve curve, bool start)
        {
            // Endpoint index 0 is the curve start and 1 its end, so a negative result means first
            // lies closer to that end.
            XYZ origin = curve.GetEndPoint(start ? 0 : 1);
            return first.DistanceTo(origin).CompareTo(second.DistanceTo(origin));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInLine(this XYZ pt, Line line, double tolerance = 0.0)
        {
            return pt.IsInCurve(line, tolerance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInArc(this XYZ pt, Curve arc, double tolerance = 0.0)
        {
            return pt.IsInCurve(arc, tolerance);
        }

        /// <summary>
        /// A point counts as on the curve when its distance to it is within |tolerance|, whatever
        /// the kind of curve.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInCurve(this XYZ pt, Curve curve, double tolerance = 0.0)
        {
            bool isLine = curve is Line;
            bool result;
            if (isLine)
            {
                Line line = curve as Line;
                result = (line.Distance(pt) <= Math.Abs(tolerance));
            }
            else
            {
                result = (curve.Distance(pt) <= Math.Abs(tolerance));
            }
            return result;
        }

        /// <summary>
        /// Ranks two points by the axis sequence named in optionHowCompare, using the first axis
        /// that differs. With ignoreZ, points whose Z values lie within Global.TOLERANCE have XYZ
        /// downgraded to XY and OppositeXYZ to OppositeXY; every other option ignores ignoreZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CompareTo(this XYZ first, XYZ second, DirectionEnum optionHowCompare, bool ignoreZ = false)
        {
            bool sameZ = ignoreZ && Math.Abs(first.Z - second.Z) <= Global.TOLERANCE;
            if (sameZ)
            {
                if (optionHowCompare == DirectionEnum.XYZ)
                {
                    optionHowCompare = DirectionEnum.XY;
                }
                else if (optionHowCompare == DirectionEnum.OppositeXYZ)
                {
                    optionHowCompare = DirectionEnum.OppositeXY;
                }
            }
            // Each value is negative, zero or positive from double.CompareTo, so exactly equal
            // coordinates fall through to the next axis in the sequence. Example with XY: (1,5,0)
            // against (1,3,0) gives compareX 0, so compareY, which is positive, decides.
            int compareX = first.X.CompareTo(second.X);
            int compareY = first.Y.CompareTo(second.Y);
            int compareZ = first.Z.CompareTo(second.Z);
            int result;
            switch (optionHowCompare)
            {
                case DirectionEnum.X:
                    result = compareX;
                    break;
                case DirectionEnum.Y:
                    result = compareY;
                    break;
                case DirectionEnum.Z:
                    result = compareZ;
                    break;
                case DirectionEnum.XY:
                    result = compareX != 0 ? compareX : compareY;
                    break;
                case DirectionEnum.YX:
                    result = compareY != 0 ? compareY : compareX;
                    break;
                case DirectionEnum.YZ:
                    result = compareY != 0 ? compareY : compareZ;
                    break;
                case DirectionEnum.ZY:
                    result = compareZ != 0 ? compareZ : compareY;
                    break;
                case DirectionEnum.XYZ:
                    result = compareX != 0 ? compareX : (compareY != 0 ? compareY : compareZ);
                    break;
                case DirectionEnum.XZY:
                    result = compareX != 0 ? compareX : (compareZ != 0 ? compareZ : compareY);
                    break;
                case DirectionEnum.YXZ:
                    result = compareY != 0 ? compareY : (compareX != 0 ? compareX : compareZ);
                    break;
                case DirectionEnum.YZX:
                    result = compareY != 0 ? compareY : (compareZ != 0 ? compareZ : compareX);
                    break;
                case DirectionEnum.ZYX:
                    result = compareZ != 0 ? compareZ : (compareY != 0 ? compareY : compareX);
                    break;
                case DirectionEnum.ZXY:
                    result = compareZ != 0 ? compareZ : (compareX != 0 ? compareX : compareY);
                    break;
                case DirectionEnum.OppositeXYZ:
                    result = -(compareX != 0 ? compareX : (compareY != 0 ? compareY : compareZ));
                    break;
                // Any option not listed above, OppositeXY included, lands here and reverses the
                // X-then-Y order, so larger X sorts first.
                default:
                    result = -(compareX != 0 ? compareX : compareY);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Turns the unsigned angle from AngleTo, which lies between 0 and π, into a full turn
        /// around normal. If xAxis × vec points along normal the angle stays; otherwise it becomes
        /// 2π minus the angle. Example: xAxis (1,0,0), normal (0,0,1) and vec (0,-1,0) give π/2 and
        /// a cross product of (0,0,-1), so the result is 3π/2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double QuadrantAngle(this XYZ vec, XYZ xAxis, XYZ normal)
        {
            double angle = vec.AngleTo(xAxis);
            bool isPositive = xAxis.CrossProduct(vec).DotProduct(normal) > 0.0;
            double quadrantAngle;
            if (isPositive)
            {
                quadrantAngle = angle;
            }
            else
            {
                quadrantAngle = Math.PI * 2.0 - angle;
            }
            return quadrantAngle;
        }

        /// <summary>
        /// Rounds X and Y to five decimal places and replaces Z with dZ. For example, (1.234567, 2,
        /// 9) becomes (1.23457, 2, 0) with the default dZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ NewZ(this XYZ p1, double dZ = 0.0)
        {
            double x = Math.Round(p1.X, 5);
            double y = Math.Round(p1.Y, 5);
            return new XYZ(x, y, dZ);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line NewLine(this XYZ first, XYZ second)
        {
            // IsEqual is called with zero tolerance, so only exactly equal points return null
            // instead of a line.
            bool isSamePoint = first.IsEqual(second, 0.0);
            Line line;
            if (isSamePoint)
            {
                return null;
            }
            line = Line.CreateBound(first, second);
            return line;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEqual(this XYZ first, XYZ second, double tolerance = 0.0)
        {
            // Points are equal when X, Y and Z each differ by at most |tolerance|. Y and Z are not
            // tested once X fails.
            bool sameX = Math.Abs(first.X - second.X) <= Math.Abs(tolerance);
            bool sameY;
            bool bol_result;
            if (sameX)
            {
                sameY = (Math.Abs(first.Y - second.Y) <= Math.Abs(tolerance));
                bol_result = (sameY && (Math.Abs(first.Z - second.Z) <= Math.Abs(tolerance)));
            }
            else
            {
                bol_result = false;
            }
            return bol_result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEqual2(this XYZ first, XYZ second, double tolerance = 0.0)
        {
            // True when any of three tests passes: the component check with tolerance, Revit's
            // IsAlmostEqualTo, or a zero-length difference vector.
            return first.IsEqual(second, tolerance) || first.IsAlmostEqualTo(second) || (first - second).IsZeroLength();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ OffsetPoint(this XYZ pt, XYZ direction, double offset)
        {
            // The direction is normalized first, so offset is the distance moved whatever the
            // length of direction.
            return pt + direction.Normalize() * offset;
        }

        /// <summary>
        /// 计算2个XYZ点之间的距离，只跟XY有关没Z
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double FindDistance(this XYZ first, XYZ second)
        {
            // Ignores Z: (0,0,0) and (3,4,10) are 5 apart here, but about 11.18 apart by
            // FindDistance2.
            double distance = Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y));
            return distance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double FindDistance2(this XYZ first, XYZ second)
        {
            // Full three-dimensional distance, including the Z difference.
            double distance = Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y) + (first.Z - second.Z) * (first.Z - second.Z));
            return distance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ VectorRotate(this XYZ vec, XYZ axis, double angle)
        {
            // OfVector applies only the rotation part of the transform, so vec is treated as a
            // direction turned about an axis through the coordinate origin. The angle is in
            // radians.
            XYZ rotated = Transform.CreateRotation(axis, angle).OfVector(vec);
            return rotated;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ VectorRotate(this XYZ vec, XYZ origin, XYZ axis, double angle)
        {
            // Here vec is handled as a point and rotated about the axis passing through origin;
            // OfPoint applies the translation part of the transform as well.
            Transform rotation = Transform.CreateRotationAtPoint(axis, angle, origin);
            return rotation.OfPoint(vec);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsParallel(this XYZ vec1, XYZ vec2, double tolerance = 0.0)
        {
            // The cross product length equals |vec1|·|vec2|·sin of the angle between them, so the
            // test depends on the vector lengths as well as the angle. Antiparallel vectors also
            // pass.
            return Math.Abs(vec1.CrossProduct(vec2).GetLength()) <= Math.Abs(tolerance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSameDirectionTo(this XYZ vec1, XYZ vec2)
        {
            // Compares unit vectors with Revit's default tolerance, so vectors pointing in
            // opposite directions return false.
            return vec1.Normalize().IsAlmostEqualTo(vec2.Normalize());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line VectorToLine(this XYZ vec, XYZ pt, double d, bool blnMid = false)
        {
            XYZ direction = vec.IsZeroLength() ? vec.Normalize() : vec;
            return pt.PointToLine(direction, d, blnMid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Line PointToLine(this XYZ pt, XYZ vec, double d, bool blnMid = false)
        {
            // The Direction of an unbound line through pt is used as the step direction. With
            // blnMid the bound line is centred on pt; otherwise it starts at pt. Example: pt at
            // the origin, vec (1,0,0) and d 4 give (-2,0,0) to (2,0,0) with blnMid, and (0,0,0) to
            // (4,0,0) without it.
            Line unboundLine = vec.IsZeroLength() ? Line.CreateUnbound(pt, vec.Normalize()) : Line.CreateUnbound(pt, vec);
            bool isMid = blnMid;
            Line result;
            if (isMid)
            {
                result = Line.CreateBound(pt - d / 2.0 * unboundLine.Direction, pt + d / 2.0 * unboundLine.Direction);
            }
            else
            {
                result = Line.CreateBound(pt, pt + d * unboundLine.Direction);
            }
            return result;
        }
    }

    /// <summary>
    /// 先判断XY，在判断Z，二维情况下，X值越小越好，x值一样，y值越大越好
    /// 三维情况下，x值一样,y值大的优先,y值一样，z值大的优先
    /// </summary>
    public class XyzComparer : IComparer<XYZ>
    {
        private readonly bool _start;
        private readonly bool _ignoreZ;
        /// <summary>
        /// Set only by the curve constructor. When it is non-null, Compare orders points by
        /// distance to the chosen curve end and ignores _options and _ignoreZ.
        /// </summary>
        private readonly Curve _curve;
        private readonly DirectionEnum _options;

        /// <summary>
        /// Default ordering is XY: ascending X, then ascending Y. ignoreZ has no effect with this
        /// option, because CompareTo only rewrites XYZ and OppositeXYZ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XyzComparer(bool ignoreZ = false)
        {
            this._ignoreZ = ignoreZ;
            this._options = DirectionEnum.XY;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XyzComparer(DirectionEnum xyzSequenceOptions, bool ignoreZ = false)
        {
            this._options = xyzSequenceOptions;
            this._ignoreZ = ignoreZ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public XyzComparer(Curve curve, bool blnStart)
        {
            this._curve = curve;
            this._start = blnStart;
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through an
        /// IComparer&lt;XYZ&gt; reference, such as the one List.Sort takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int IComparer<XYZ>.Compare(XYZ first, XYZ second)
        {
            bool hasCurve = this._curve != null;
            int result;
            if (hasCurve)
            {
                result = first.CompareTo(second, this._curve, this._start);
            }
            else
            {
                result = first.CompareTo(second, this._options, this._ignoreZ);
            }
            return result;
        }
    }
}
