/*
 * Splits curves into sets that touch each other, and turns curve lists into Revit CurveLoops. For
 * grouping, curves (extended first when a length is given) go through FastCurveIntersection. Its
 * pairs become a two-way link dictionary, and a depth-first walk collects each connected set in
 * input order. For loops, each curve is wrapped in a CurveGeterBean and its two endpoints are
 * keyed in a point dictionary. From that map the code tests for a closed polygon (every endpoint
 * shared by two curves) or an open chain (two free ends), walks the chain from a free end, and
 * reverses curves so each starts where the previous one ended. ElementAddInManager supplies the
 * polygon switch and the point tolerance these steps read.
 */
using BeamUnderSlab1124;
using AutoSpotDimensionAddin.CurveUtility.IntersectionUtility;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite
{
    /// <summary>
    ///     曲线求交类
    /// </summary>
    public class CurveGeterBean : ICurveGeter
    {
        /// <summary>
        /// The curve that the grouping and loop methods read through ICurveGeter;
        /// TryTransToCloseCurveLoop wraps each input curve in one of these.
        /// </summary>
        public Curve UseCurve
        {
            get;
            set;
        }
    }

    /// <summary>
    ///     曲线求交管理类
    /// </summary>
    public static class CurveGroupManger
    {
        /// <summary>
        ///     根据曲线求交给曲线集分组
        /// </summary>
        /// <param name="lstInputCurves">输入曲线集</param>
        /// <returns>分组结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<Curve>> GroupCurvesByIntersection(List<Curve> lstInputCurves)
        {
            // Groups are connected components of the pairs that FastCurveIntersection finds
            // meeting. Each input curve appears in
            // exactly one group, and groups follow first appearance in lstInputCurves.
            List<List<Curve>> returnValue = new List<List<Curve>>();
            var curveIntersectionResults = FastCurveIntersectionUtility.FastCurveIntersection(lstInputCurves);
            // Every input curve gets an entry before any links are added. A curve that meets
            // nothing therefore still has an empty set and becomes a one-curve group instead of
            // failing the lookup in FindIntersectionCurveLoop. A curve listed twice keeps one
            // entry.
            Dictionary<Curve, HashSet<Curve>> dicCurvesLink = new Dictionary<Curve, HashSet<Curve>>();
            foreach (Curve oneCurve in lstInputCurves)
            {
                if (!dicCurvesLink.ContainsKey(oneCurve))
                {
                    dicCurvesLink.Add(oneCurve, new HashSet<Curve>());
                }
            }

            foreach (CurveIntersectionResult oneIntersectionResult in curveIntersectionResults)
            {
                // Each pair is stored in both directions, so the walk reaches the whole set from
                // whichever member it starts at.
                AddIntersectionToDic(dicCurvesLink, oneIntersectionResult, true);
                AddIntersectionToDic(dicCurvesLink, oneIntersectionResult, false);
            }

            HashSet<Curve> visitedCurves = new HashSet<Curve>();
            // Example: A meets B, B meets C, and D meets nothing. A starts the group {A, B, C}, B
            // and C are then skipped as visited, and D forms {D}.
            foreach (Curve useLoop in lstInputCurves)
            {
                if (visitedCurves.Contains(useLoop))
                {
                    continue;
                }

                var ill = new HashSet<Curve>();
                FindIntersectionCurveLoop(useLoop, ill, dicCurvesLink);
                visitedCurves.UnionWith(ill);
                returnValue.Add(ill.ToList());
            }
            return returnValue;
        }

        /// <summary>
        ///     根据曲线求交给曲线集分组
        /// </summary>
        /// <param name="lstInputCurveGeters">输入曲线集</param>
        /// <param name="dExtendLength">扩展长度</param>
        /// <returns>分组结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<ICurveGeter>> GroupCurvesByIntersection(List<ICurveGeter> lstInputCurveGeters, double dExtendLength)
        {
            // Keys are the extended copies and values the original getters, so groups found on the
            // extended geometry can be mapped back. Ends that stop just short of another curve can
            // meet once extended. Only lines and arcs get a key, so getters holding other curve
            // types appear in no group.
            Dictionary<Curve, ICurveGeter> extendCurveDictionary = MakeExtendCurve(lstInputCurveGeters, dExtendLength);
            List<Curve> listCurves = extendCurveDictionary.Keys.ToList();
            List<List<Curve>> groupList = GroupCurvesByIntersection(listCurves);
            List<List<ICurveGeter>> loop = new List<List<ICurveGeter>>();
            foreach (List<Curve> group in groupList)
            {
                List<ICurveGeter> curveGroup = new List<ICurveGeter>();
                foreach (Curve curve in group)
                {
                    // The lookup works because the groups hold the very Curve objects used as
                    // keys.
                    curveGroup.Add(extendCurveDictionary[curve]);
                }
                loop.Add(curveGroup);
            }
            return loop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<Curve, ICurveGeter> MakeExtendCurve(List<ICurveGeter> lstInputCurveGeters, double dExtendLength)
        {
            Dictionary<Curve, ICurveGeter> toUseDictionary = new Dictionary<Curve, ICurveGeter>();

            // 延长曲线并生成求交字典
            foreach (ICurveGeter oneCurve in lstInputCurveGeters)
            {
                Curve useCurve = oneCurve.UseCurve;
                if (useCurve is Line linCurve)
                {
                    // Both offsets have length dExtendLength along the line, one forward and one
                    // backward. Example: (0,0,0)-(10,0,0) extended by 1 becomes (-1,0,0)-(11,0,0).
                    var usePoint1 = linCurve.Direction.Normalize().Multiply(dExtendLength);
                    var usePoint2 = linCurve.Direction.Normalize().Negate().Multiply(dExtendLength);
                    // Tessellating a line yields its endpoints, so the first and last entries are
                    // the start and the end.
                    var ilstPoints = linCurve.Tessellate();
                    var ilstPoints2 = new List<XYZ>
                    {
                        ilstPoints[0].Add(usePoint2),
                        ilstPoints[ilstPoints.Count - 1].Add(usePoint1)
                    };
                    var linLineDirection = linCurve.Direction;
                    var newLineCurve = Line.CreateBound(ilstPoints2[0], ilstPoints2[ilstPoints2.Count - 1]);
                    // The new line is reversed when needed so it runs the same way as the
                    // original.
                    if (newLineCurve.Direction.Dot(linLineDirection) < 0)
                    {
                        newLineCurve = newLineCurve.CreateReversed() as Line;
                    }
                    toUseDictionary.Add(newLineCurve, oneCurve);
                }
                else if (useCurve is Arc arcCurve)
                {
                    // 开始延长
                    var normalDirection = arcCurve.Normal;
                    // The two end parameters are ordered so that rx is the smaller one before the
                    // mid parameter is taken.
                    double rx = useCurve.GetEndParameter(0);
                    double ry = useCurve.GetEndParameter(1);

                    if (ry < rx)
                    {
                        (ry, rx) = (rx, ry);
                    }

                    ElementAddInManager.GradientParaModify(ref rx);
                    ElementAddInManager.GradientParaModify(ref ry);
                    double middleValue = (ry / 2.0 + rx / 2.0);
                    // Ends with nearly equal parameters leave no span to sample, so the arc is
                    // rejected with ArgumentException.
                    if (Math.Abs(ry - rx) < 0.00001)
                    {
                        throw new ArgumentException();
                    }

                    var arcTriplePoints = new[]
                    {
                        arcCurve.GetEndPoint(0),
                        arcCurve.Evaluate(middleValue, false),
                        arcCurve.GetEndPoint(1)
                    };
                    // The two ends move along the arc by dExtendLength in opposite directions,
                    // rotating about the centre. The new arc passes through the moved ends and the
                    // mid-parameter point.
                    double extendAngle = dExtendLength / arcCurve.Radius;
                    // Arc length is radius times angle. Example: radius 5 and an extend length of
                    // 1 give 0.2 radians of turn at each end.
                    arcTriplePoints[0] = Transform.CreateRotationAtPoint(normalDirection, -extendAngle, arcCurve.Center).OfPoint(arcTriplePoints[0]);
                    arcTriplePoints[2] = Transform.CreateRotationAtPoint(normalDirection, extendAngle, arcCurve.Center).OfPoint(arcTriplePoints[2]);
                    // Arc.Create takes the two ends and a point on the arc. The mid-parameter
                    // point lies on the same circle, so the new arc keeps the original centre and
                    // radius.
                    var newArcCurve = Arc.Create(arcTriplePoints[0], arcTriplePoints[2], arcTriplePoints[1]);
                    toUseDictionary.Add(newArcCurve, oneCurve);
                }
            }

            return toUseDictionary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryTransToCloseCurveLoop(List<Curve> inputCurves, uint inputUsePrecision,
            out CurveLoop creatResult)
        {
            {
                // The out value starts as an empty loop, so a false return still hands back a
                // non-null CurveLoop unless a later step replaced it.
                creatResult = new CurveLoop();
                bool ifIsLinkGC = ElementAddInManager.ifInpuCurvePolygon;
                List<ICurveGeter> lstUseCurveGeter = new List<ICurveGeter>();
                lstUseCurveGeter = inputCurves.Select(curve => new CurveGeterBean { UseCurve = curve })
                    .Cast<ICurveGeter>().ToList();
                // The polygon test runs only when the switch is on, and direct creation runs only
                // when the test passes. If CurveLoop.Create then fails, control falls through to
                // the chain handling below.
                if (ifIsLinkGC && IfInputIsCurvePolygon(lstUseCurveGeter, inputUsePrecision)
                               && DriectTransformToCurveLoop(inputUsePrecision, ref creatResult, lstUseCurveGeter))
                {
                    return true;
                }

                // Two free ends mean the curves may form one open chain that can be ordered end to
                // end.
                var ifInputIsLinkCurve = IfInputIsLinkCurve(lstUseCurveGeter, inputUsePrecision);
                if (ifInputIsLinkCurve)
                {
                    if (TryOrderCurveByLink(lstUseCurveGeter, inputUsePrecision,
                            out List<KeyValuePair<ICurveGeter, bool>> tetOrederValue))
                    {
                        // Curves entered at end 1 are reversed, so each curve starts where the
                        // previous one ended.
                        var newInputs = tetOrederValue.Select(temp =>
                        {
                            if (temp.Value)
                            {
                                return temp.Key.UseCurve;
                            }

                            var useCurve = temp.Key.UseCurve.CreateReversed();
                            return useCurve;
                        });
                        try
                        {
                            // Any exception from CurveLoop.Create turns into a false return.
                            creatResult = CurveLoop.Create(newInputs.ToList());
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    return false;
                }

                // The input is neither a polygon nor a two-ended chain, so the curves are tried as
                // given, without reordering or reversing.
                bool Earlierdirect = DriectTransformToCurveLoop(inputUsePrecision, ref creatResult, lstUseCurveGeter);
                return Earlierdirect;
            }
        }

        #region 辅助方法

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfInputIsCurvePolygon(List<ICurveGeter> lstInputCurveGeter, uint inputUsePrecision)
        {
            // Example: a triangle gives three endpoint keys with two curves each, so the result is
            // true. An open chain has keys holding one curve, so the result is false. Empty input
            // has no keys and yields true.
            bool returnValue = true;
            var groupValue = GroupCurves(lstInputCurveGeter, inputUsePrecision);
            foreach (KeyValuePair<XYZ, List<ICurveGeter>> kvp in groupValue)
            {
                if (kvp.Value.Count != 2)
                {
                    returnValue = false;
                }
            }

            return returnValue;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfInputIsLinkCurve(List<ICurveGeter> lstInputCurveGeter, uint inputUsePrecision)
        {
            // Only the count of free ends is checked here. Points shared by three or more curves
            // do not change the result, unlike in the private overload with out parameters.
            var groupValue = GroupCurves(lstInputCurveGeter, inputUsePrecision);
            var noneLink = GetNoneLinkEnd(groupValue);
            return noneLink.Count == 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryOrderCurveByLink(List<ICurveGeter> lstInputCurveGeter, uint inputUsePrecision,
            out List<KeyValuePair<ICurveGeter, bool>> lstOrederValue)
        {
            var groupValue = GroupCurves(lstInputCurveGeter, inputUsePrecision);
            var noneLink = GetNoneLinkEnd(groupValue);
            XyzEqualityComparer comparer = new XyzEqualityComparer(inputUsePrecision);
            KeyValuePair<XYZ, ICurveGeter> firstNoneLink = noneLink.First(t => t.Value != null); //集合不为空才会运行到这里
            ICurveGeter lstToUseOrder = firstNoneLink.Value;
            XYZ nextPoint = firstNoneLink.Key;
            var orderedValue = new List<KeyValuePair<ICurveGeter, bool>>();
            // The walk starts at a free end. At each step it records whether the current curve is
            // entered at its start, steps to the curve's other end, and continues with the other
            // curve at that point when exactly two curves share it. Reaching a free end, or a
            // point shared by three or more curves, ends the walk.
            while (lstToUseOrder != null)
            {
                // This must be evaluated before nextPoint moves to the far end, because it
                // describes the entry point.
                bool ifIsStart = IfInputPointIsStartPoint(comparer, nextPoint, lstToUseOrder);
                nextPoint = CalculateAnotherPoint(lstToUseOrder, nextPoint, comparer);

                orderedValue.Add(new KeyValuePair<ICurveGeter, bool>(lstToUseOrder, ifIsStart));
                lstToUseOrder = groupValue[nextPoint].Count() == 2 ?
                    groupValue[nextPoint].First(t => !ReferenceEquals(t, lstToUseOrder)) : null;
            }

            // The order counts only if the walk covered every input curve. Example: a three-curve
            // chain plus a separate closed two-curve loop still has two free ends, but the walk
            // visits only three of the five curves, so the result is false and the out list is
            // null.
            var returnValue = orderedValue.Count == lstInputCurveGeter.Count;
            lstOrederValue = returnValue ? orderedValue : null;
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<XYZ, ICurveGeter> CalculateNoneLinkEnd(List<ICurveGeter> lstInputCurveGeter,
            uint inputUsePrecision)
        {
            // Keys are the free endpoints, and each value is the single curve ending there.
            var groupValue = GroupCurves(lstInputCurveGeter, inputUsePrecision);
            var noneLink = GetNoneLinkEnd(groupValue);
            return noneLink;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<XYZ, List<ICurveGeter>> GroupCurves(List<ICurveGeter> inputCurves,
            uint inputUsePrecision)
        {
            // Endpoints are keyed through an XyzEqualityComparer built from
            // ElementAddInManager.DeviationPrecision, so ends within that tolerance share a key.
            // Example: A (0,0)-(1,0) and B (1,0)-(1,1) give (0,0):[A], (1,0):[A,B], (1,1):[B].
            Dictionary<XYZ, List<ICurveGeter>> returnValue =
                new Dictionary<XYZ, List<ICurveGeter>>(
                    new XyzEqualityComparer(ElementAddInManager.DeviationPrecision));
            foreach (ICurveGeter oneInput in inputCurves)
            {
                Curve useCurve = oneInput.UseCurve;
                AddDic(returnValue, useCurve, oneInput, 0);
                AddDic(returnValue, useCurve, oneInput, 1);
            }

            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FindIntersectionCurveLoop(Curve inputCurve, HashSet<Curve> visitCurveSet,
            Dictionary<Curve, HashSet<Curve>> useLinkDic)
        {
            // Add returns false for a curve already collected. That ends the branch and keeps
            // cycles from recursing forever.
            bool ifAdd = visitCurveSet.Add(inputCurve);
            if (!ifAdd)
            {
                return;
            }

            foreach (Curve intersectionCurve in useLinkDic[inputCurve])
            {
                FindIntersectionCurveLoop(intersectionCurve, visitCurveSet, useLinkDic);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddIntersectionToDic(Dictionary<Curve, HashSet<Curve>> dicCurveLink,
            CurveIntersectionResult oneIntersection, bool ifIsLeft)
        {
            // ifIsLeft picks which curve of the pair is the key, so two calls store the link both
            // ways.
            Curve pushedCurve = ifIsLeft ? oneIntersection.IntersectionCurveFirst : oneIntersection.IntersectionCurveSecond;
            Curve linkedCurve = ifIsLeft ? oneIntersection.IntersectionCurveSecond : oneIntersection.IntersectionCurveFirst;
            // A curve that is not yet in the dictionary still gets an entry here.
            if (!dicCurveLink.ContainsKey(pushedCurve))
            {
                dicCurveLink.Add(pushedCurve, new HashSet<Curve>());
            }

            dicCurveLink[pushedCurve].Add(linkedCurve);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddDic(Dictionary<XYZ, List<ICurveGeter>> returnValue, Curve useCurve, ICurveGeter oneCurve, int usePointIndex)
        {
            XYZ usePoint = useCurve.GetEndPoint(usePointIndex);
            if (!returnValue.ContainsKey(usePoint))
            {
                returnValue.Add(usePoint, new List<ICurveGeter>());
            }
            // A closed curve whose two ends share a key is listed there once, so that point counts
            // as a free end.
            if (!returnValue[usePoint].Contains(oneCurve))
            {
                returnValue[usePoint].Add(oneCurve);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IfInputPointIsStartPoint(XyzEqualityComparer inputComparer, XYZ inputPoint,
            ICurveGeter inputCurve)
        {
            return IfInputPointIsStartPoint(inputComparer, inputPoint, inputCurve.UseCurve);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfInputPointIsStartPoint(XyzEqualityComparer inputComparer, XYZ inputPoint,
            Curve inputCurve)
        {
            // Only end 0 is compared, so any other point, including end 1, gives false.
            return inputCurve.GetEndPoint(0).IsAlmostEqualToWithErrorCheck(inputPoint);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static XYZ CalculateAnotherPoint(ICurveGeter inputCurve, XYZ inputPoint,
            XyzEqualityComparer inputComparer)
        {
            XYZ returnValue;
            // The result is the end opposite the given point; a point that matches neither end
            // yields end 0.
            if (IfInputPointIsStartPoint(inputComparer, inputPoint, inputCurve))
            {
                returnValue = inputCurve.UseCurve.GetEndPoint(1);
            }
            else
            {
                returnValue = inputCurve.UseCurve.GetEndPoint(0);
            }

            return returnValue;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IfInputIsLinkCurve(List<ICurveGeter> lstInputCurveGeter, uint inputUsePrecision,
            out Dictionary<XYZ, List<ICurveGeter>> groupedValue,
            out Dictionary<XYZ, ICurveGeter> noneLinkEnd)
        {
            // Unlike the public overload, this one stops early when more than two free ends appear
            // or any point joins more than two curves. In that case both out values are null.
            groupedValue = GroupCurves(lstInputCurveGeter, inputUsePrecision);
            int noneLinkValue = 0;
            foreach (KeyValuePair<XYZ, List<ICurveGeter>> oneGroupValue in groupedValue)
            {
                if (oneGroupValue.Value.Count == 1)
                {
                    noneLinkValue++;
                    if (noneLinkValue > 2)
                    {
                        noneLinkEnd = null;
                        return false;
                    }
                }

                if (oneGroupValue.Value.Count > 2)
                {
                    noneLinkEnd = null;
                    return false;
                }
            }

            noneLinkEnd = GetNoneLinkEnd(groupedValue);
            // True only when there are exactly two free ends and no branching point.
            return noneLinkValue == 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<XYZ, ICurveGeter> GetNoneLinkEnd(Dictionary<XYZ, List<ICurveGeter>> groupValue)
        {
            Dictionary<XYZ, ICurveGeter> returnValue = new Dictionary<XYZ, ICurveGeter>();
            // Only points touched by exactly one curve are kept, each mapped to that curve.
            returnValue = groupValue.Where(kvp => kvp.Value.Count == 1)
                .ToDictionary(k => k.Key, k => k.Value[0]);
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool DriectTransformToCurveLoop(uint inputUsePrecision, ref CurveLoop creatResult,
            List<ICurveGeter> lstUseCurveGeter)
        {
            // The curves go to CurveLoop.Create in list order and in their own direction. Any
            // exception gives false and leaves creatResult as it was.
            try
            {
                List<Curve> testCurve = new List<Curve>();
                foreach (ICurveGeter curveGeter in lstUseCurveGeter)
                {
                    testCurve.Add(curveGeter.UseCurve);
                }
                creatResult = CurveLoop.Create(testCurve);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
