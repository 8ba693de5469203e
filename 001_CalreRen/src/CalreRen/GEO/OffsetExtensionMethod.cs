/*
 * Offsets a closed XYZ polygon with Clipper. The points are converted to integer XY millimetres
 * and offset with mitred joins as a closed polygon. The first resulting polygon is converted back
 * to feet at the Z of the first input point.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ClipperLib;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class OffsetExtensionMethod
    {
        private const double _eps = 0.0001;

        /// <summary>
        /// delta reaches Clipper unscaled, so it is in millimetres: 100 offsets by about 0.328 ft.
        /// Only the first output polygon is returned, and when Clipper yields none the input list
        /// itself is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<XYZ> CreateOffset(this List<XYZ> points, double delta)
        {
            double z = points[0].Z;
            ClipperOffset clipperOffset = new ClipperOffset();
            List<List<IntPoint>> clippedPolys;

            // Offset the polyline going clockwise.
            clipperOffset.AddPath(points.ConvertPointstoPolygon(), JoinType.jtMiter, EndType.etClosedPolygon);

            // Get the offset as a polygon.
            clippedPolys = new List<List<IntPoint>>();
            clipperOffset.Execute(ref clippedPolys, delta); // A positive delta will offset the polyline

            // inside the original polygon, if the original polygon
            // was clockwise as we made it. 

            if (clippedPolys.Count > 0)
            {
                return clippedPolys[0].ConvertPolygontoPoints(z);
            }
            return points;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<XYZ> ConvertPolygontoPoints(this List<IntPoint> list, double z)
        {
            return list.Select(pt => new XYZ(ConvertIntToFeet(pt.X), ConvertIntToFeet(pt.Y), z)).ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long ConvertFeetToInt(this double d)
        {
            // The cast truncates toward zero, so 0.5 ft gives 152 rather than 152.4, and a round
            // trip loses up to a millimetre.
            return (long)(d * 304.8);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static double ConvertIntToFeet(this long d)
        {
            return d / 304.8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<IntPoint> ConvertPointstoPolygon(this List<XYZ> points)
        {
            return points.Select(pt => new IntPoint(ConvertFeetToInt(pt.X), ConvertFeetToInt(pt.Y))).ToList();
        }
    }
}
