/*
 * Finds which curves in a list meet. Each curve is wrapped in a CurveData, whose box OutBBox is
 * grown over the points supplied for that curve, and the boxes go into an AabbTree.
 * BVTTCollimation then returns, for each curve, the other curves the tree pairs it with. Only
 * those candidate pairs get the exact Revit intersection test, and pairs that meet come back as
 * CurveIntersectionResult entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using AutoSpotDimensionAddin.Algorithm;
using Autodesk.Revit.DB;

namespace AutoSpotDimensionAddin.CurveUtility.IntersectionUtility
{
    /// <summary>
    /// Leaf data for the tree, tying a curve to its box.
    /// </summary>
    internal class CurveData : Aabbdata
    {
        private Curve _mThisCurve;

        internal Curve ThisCurve
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _mThisCurve;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => _mThisCurve = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CurveData(Curve inputCurve)
            : base(inputCurve.ApproximatelyPointsTransform())
        {
            ThisCurve = inputCurve;
            UsePointIndex = 0;
            // OutBBox is merged over every point in ThisPoints, so the box encloses all points
            // taken from ApproximatelyPointsTransform.
            IEnumerator<XYZ> enumerator = ThisPoints.GetEnumerator();
            XYZ currentPoint;
            while (enumerator.MoveNext())
            {
                currentPoint = enumerator.Current;
                OutBBox.Merge(currentPoint);
            }
        }
    }

    /// <summary>
    ///     快速求交算法
    /// </summary>
    public static class FastCurveIntersectionUtility
    {
        /// <summary>
        ///     快速求交方法
        /// </summary>
        /// <param name="input">输入曲线</param>
        /// <returns>求交结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<CurveIntersectionResult> FastCurveIntersection(List<Curve> input)
        {
            // Only candidate pairs from the tree that meet are returned. The point lists are filled
            // from Intersect. A point is added when
            // ifCompareDistance is set, Intersect finds nothing, and the curves are closer than
            // DeviationPrecision; it is the point of the first curve nearest the second, found as
            // DistanceTo measures.
            List<CurveIntersectionResult> returnValue = new List<CurveIntersectionResult>();
            // Holds each tested pair; its equality decides whether a pair reached again from the
            // other curve is skipped.
            HashSet<CurveIntersectionResult> dicCurveLink = new HashSet<CurveIntersectionResult>();
            List<CurveData> uTemplCurveBoxDatas = new List<CurveData>();
            IEnumerator<Curve> enumerator = input.GetEnumerator();
            Curve currentCurve;
            while (enumerator.MoveNext())
            {
                currentCurve = enumerator.Current;
                CurveData uoDatas = new CurveData(currentCurve);
                uTemplCurveBoxDatas.Add(uoDatas);
            }

            AabbTree oDataTree = new AabbTree(uTemplCurveBoxDatas);
            Dictionary<CurveData, List<CurveData>> dictionarys = oDataTree.BVTTCollimation();
            IEnumerator<KeyValuePair<CurveData, List<CurveData>>> enumerator1 = dictionarys.GetEnumerator();
            KeyValuePair<CurveData, List<CurveData>> currentPair;
            while (enumerator1.MoveNext())
            {
                currentPair = enumerator1.Current;
                CurveData uoDatas = currentPair.Key;
                List<CurveData> uListor = currentPair.Value;
                IEnumerator<CurveData> enumerator2 = uListor.GetEnumerator();
                CurveData otherData;
                while (enumerator2.MoveNext())
                {
                    otherData = enumerator2.Current;
                    CurveIntersectionResult curveIntersection = new CurveIntersectionResult(uoDatas.ThisCurve,
                        otherData.ThisCurve, null, null);
                    // Pairs are deduplicated by CurveIntersectionResult equality. A pair is
                    // registered before it is tested and dropped again if the curves
                    // never meet.
                    if (!dicCurveLink.Contains(curveIntersection))
                    {
                        dicCurveLink.Add(curveIntersection);
                        // Exact hits come back in the out array, which may be null or empty.
                        uoDatas.ThisCurve.Intersect(otherData.ThisCurve, out IntersectionResultArray endCurveIntersection);
                        bool met = false;
                        if (endCurveIntersection != null)
                            foreach (IntersectionResult hit in endCurveIntersection)
                            {
                                curveIntersection.IntersectionCurveFirstResult.Add(hit.XYZPoint);
                                met = true;
                            }
                        bool ifCompare = ElementAddInManager.ifCompareDistance
                                         && (endCurveIntersection == null || endCurveIntersection.IsEmpty);
                        if (ifCompare)
                            if (uoDatas.ThisCurve.DistanceTo(otherData.ThisCurve) < ElementAddInManager.DeviationPrecision)
                            {
                                // The candidates are the first curve's tessellation points plus
                                // the second curve's points projected onto the first; the one
                                // nearest the second curve is kept.
                                curveIntersection.IntersectionCurveFirstResult.Add(uoDatas.ThisCurve.Tessellate()
                                    .Concat(otherData.ThisCurve.Tessellate().Select(p => uoDatas.ThisCurve.Project(p).XYZPoint))
                                    .OrderBy(p => otherData.ThisCurve.Distance(p)).First());
                                met = true;
                            }
                        if (!met)
                            dicCurveLink.Remove(curveIntersection);
                    }
                }
            }

            // Output order follows the HashSet's enumeration.
            returnValue.AddRange(dicCurveLink);
            return returnValue;
        }
    }
}
