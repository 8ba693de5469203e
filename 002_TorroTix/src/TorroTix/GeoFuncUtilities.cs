/*
 * Rotates drawing-coordinate points using rotations stored, one per stage number, as attributes on
 * an XML root element, and declares the immutable Point3d they use; Z always passes through
 * unchanged.
 */
using System;
using System.Xml.Linq;
using Point3d = GeoLib.Point3d;

namespace TorroTix
{
    /// <summary>
    /// 图纸坐标的旋转：根节点上第 n 级旋转为属性 RotateBase{n}（"x,y"）与 RotateAngle{n}（度），绕基点逆时针旋转；没有该级时点不变。
    /// </summary>
    public static class GeoFuncUtilities
    {
        public static Point3d getRotatedPt(XElement root, Point3d pt, int stage)
        {
            XAttribute angleAttr = root.Attribute("RotateAngle" + stage);
            if (angleAttr == null)
            {
                return pt;
            }
            // The angle is parsed with the invariant culture, so "90.5" reads the same under any
            // system locale; degrees become radians, e.g. 90 → π/2.
            double angle = double.Parse(angleAttr.Value, System.Globalization.CultureInfo.InvariantCulture) * Math.PI / 180.0;
            // Without a RotateBase{n} attribute the point turns about the origin (0,0).
            double bx = 0.0, by = 0.0;
            XAttribute baseAttr = root.Attribute("RotateBase" + stage);
            if (baseAttr != null)
            {
                // The base text is split on the comma and only the first two parts are read.
                string[] xy = baseAttr.Value.Split(',');
                bx = double.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture);
                by = double.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            double dx = pt.X - bx, dy = pt.Y - by;
            // Standard 2D rotation about (bx,by): with base (1,1), point (2,1) and 90°, dx=1 and
            // dy=0 give about (1,2).
            return new Point3d(bx + dx * Math.Cos(angle) - dy * Math.Sin(angle), by + dx * Math.Sin(angle) + dy * Math.Cos(angle), pt.Z);
        }
    }
}

namespace GeoLib
{
    /// <summary>
    /// 三维点（图纸坐标）。
    /// </summary>
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}

namespace BRIRODORRevit.CommonUtility
{
}

namespace BRIRODORRevit.Structure
{
}
