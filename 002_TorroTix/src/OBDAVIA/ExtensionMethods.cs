using Autodesk.Revit.DB;

namespace OBDAVIA
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// 字符串是否为空
        /// </summary>
        public static bool IsEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// 图元定位的标高(Z): the point of a point-based element, the lower end of a curve-based one, else 0.
        /// </summary>
        public static double GetLocationZ(this Element ele)
        {
            if (ele.Location is LocationPoint locationPoint)
            {
                return locationPoint.Point.Z;
            }
            if (ele.Location is LocationCurve locationCurve)
            {
                return System.Math.Min(locationCurve.Curve.GetEndPoint(0).Z, locationCurve.Curve.GetEndPoint(1).Z);
            }
            return 0;
        }
    }
}
