/*
 * Relates and combines polygons in plan. Each input is copied with every curve moved in Z to 0,
 * then handed to a relate or boolean operator. Both operators are single static instances created
 * in the static constructor and shared by all calls. The outer loop comes from
 * DDRegion.CurveRegion and the holes from IlstDRegion, and both are rebuilt into a new
 * RevitPolygonDataBean.
 */
using AutoSpotDimensionAddin.RevitTopologySuite;
using AutoSpotDimensionAddin.TopologySuite;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AutoSpotDimensionAddin.CurveUtility
{
    internal static class PolygonUtility
    {
        private static RevitPolygonRelateOperater _mUseRelateOperater;
        private static RevitPolygonBooleanOperater _mUseBooleanOperater;
        /// <summary>
        /// The height every polygon is moved to before comparison.
        /// </summary>
        private const double M_USE_Z = 0d;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static PolygonUtility()
        {
            _mUseRelateOperater = new RevitPolygonRelateOperater();
            _mUseBooleanOperater = new RevitPolygonBooleanOperater();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IfTwoZIntersectionNoneZ(RevitPolygonDataBean inputOne, RevitPolygonDataBean inputTwo)
        {
            TopologyRelateKindEnum inputKind = _mUseRelateOperater.Relate
            (
                TransformPolygonToZ(inputOne, M_USE_Z),
                TransformPolygonToZ(inputTwo, M_USE_Z)
            );
            // True only when the relate kind is Inter.
            return inputKind == TopologyRelateKindEnum.Inter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<RevitPolygonDataBean> GetIntersectionPolygonNoneZ(RevitPolygonDataBean inputOne,
            RevitPolygonDataBean inputTwo)
        {
            return GetWantPolygonNoneZ(inputOne, inputTwo, BooleanOperatorKindEnum.Intersection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<RevitPolygonDataBean> GetDifferencePolygonNoneZ(RevitPolygonDataBean inputOne,
            RevitPolygonDataBean inputTwo)
        {
            return GetWantPolygonNoneZ(inputOne, inputTwo, BooleanOperatorKindEnum.Difference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<RevitPolygonDataBean> GetWantPolygonNoneZ(RevitPolygonDataBean inputOne,
            RevitPolygonDataBean inputTwo, BooleanOperatorKindEnum wantKind)
        {
            List<RevitPolygonDataBean> resultList = new List<RevitPolygonDataBean>();
            // Any kind other than Intersection or Difference returns an empty list without calling
            // the operator.
            if (wantKind != BooleanOperatorKindEnum.Intersection
                && wantKind != BooleanOperatorKindEnum.Difference)
            {
                return resultList;
            }

            List<RevitPolygonDataBean> intersectionResult = _mUseBooleanOperater.Execute
            (
                TransformPolygonToZ(inputOne, M_USE_Z),
                TransformPolygonToZ(inputTwo, M_USE_Z),
                wantKind,
                node: false
            );
            resultList.AddRange(intersectionResult);

            return resultList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RevitPolygonDataBean TransformPolygonToZ(RevitPolygonDataBean input, double inputZ)
        {
            List<Curve> outLoop = new List<Curve>();
            List<CurveLoop> innerCurveLoops = new List<CurveLoop>();

            #region Outter

            CurveLoop outDRegion = input.DDRegion.CurveRegion;
            foreach (Curve t in outDRegion)
            {
                // Each curve moves by its own start point's Z, so a sloped curve keeps its slope,
                // and only horizontal curves end up entirely at inputZ.
                outLoop.Add(CurveUtilityMethod.TransformCurveAtZAixs(t, inputZ));
            }

            #endregion

            #region Inner

            foreach (List<Curve> currDRegion in input.IlstDRegion)
            {
                CurveLoop temp = new CurveLoop();
                foreach (Curve t in currDRegion)
                {
                    temp.Append(CurveUtilityMethod.TransformCurveAtZAixs(t, inputZ));
                }

                innerCurveLoops.Add(temp);
            }

            #endregion

            CurveLoop outCurveLoop = new CurveLoop();
            foreach (Curve p in outLoop)
            {
                outCurveLoop.Append(p);
            }

            // The input bean is left unchanged, and a new one is returned.
            return new RevitPolygonDataBean(outCurveLoop, innerCurveLoops);
        }
    }
}
