/*
 * Measures and converts the edges of one edge loop. GetArea feeds one point per edge into
 * Clipper's polygon area, and GetCurveArray copies each edge's curve into a CurveArray.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;


namespace CalreRen.GEO
{
    static class EdgeArrayExtension
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetLoopLength(this EdgeArray ea)
        {
            var length = 0.0;
            foreach (Edge e in ea)
            {
                // ApproximateLength is used, so the total is approximate for curved edges.
                length += e.ApproximateLength;
            }
            return length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetArea(this EdgeArray ea)
        {
            var xyzList = new List<XYZ>();
            foreach (Edge e in ea)
                xyzList.Add((e.AsCurve() as Line).GetEndPoint(0));

            // Coordinates are scaled by 10 before becoming integer IntPoints, which scales the
            // area by 100, hence the division. A unit square becomes 10×10 = 100, which gives 1.
            // The sign follows the loop's orientation, as Clipper.Area does.
            return ClipperUtil.Round(ClipperLib.Clipper.Area(xyzList.Select(p => new ClipperLib.IntPoint(p.X * 10, p.Y * 10)).ToList()) / 100);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CurveArray GetCurveArray(this EdgeArray edgeArray)
        {
            var curveArray = new CurveArray();
            foreach (Edge edge in edgeArray)
            {
                curveArray.Append(edge.AsCurve());
            }


            return curveArray;
        }
    }
}
