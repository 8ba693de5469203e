/*
 * Vector helpers for working with directions in a view: a signed 0–2π angle between two vectors
 * about an axis, the in-plane orientation of a face normal relative to view directions wrapped in
 * a Quartile, tolerance-based point comparison, and a nearest-point search. GetAngle is the core:
 * both Getquartile overloads project directions onto the plane perpendicular to the normal and
 * pass the results to it.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FaceGenElement
{
    internal static class PointMethods
    {
        /// <summary>
        /// AngleTo gives a value from 0 to π; when the cross product points against viewNormal, the
        /// angle is mirrored to 2π − angle. With X, Y and axis Z the cross product is +Z and the
        /// result is π/2; swapping the two vectors gives 3π/2. Parallel inputs give s = 0, so
        /// identical directions return 2π rather than 0.
        /// </summary>
        public static double GetAngle(this XYZ normal1, XYZ normal2, XYZ viewNormal)
        {
            double angle = normal1.AngleTo(normal2);
            double s = (normal1.CrossProduct(normal2)).DotProduct(viewNormal);
            if (s <= 0)
            {
                angle = 2 * Math.PI - angle;
            }
            return angle;
        }


        public static Quartile Getquartile(this XYZ normal, View view)
        {
            XYZ upDirection = view.UpDirection;
            // Horizontal faces, with normal ±Z, skip the projection and use 90 directly.
            if (normal.IsAlmostEqualTo(XYZ.BasisZ))
                return new Quartile(90);
            if (normal.IsAlmostEqualTo(-XYZ.BasisZ))
                return new Quartile(90);
            // Projects the view origin and a point 10 units up the view onto the plane through the
            // world origin perpendicular to normal. The UV difference is the view's up direction
            // seen in that plane; if it is zero, because up is parallel to normal, the result also
            // falls back to 90.
            Plane plane = Plane.CreateByNormalAndOrigin(normal, new XYZ(0, 0, 0));
            Transform transform = Transform.CreateTranslation(10 * upDirection);
            XYZ view1 = transform.OfPoint(view.Origin);
            UV uvView = plane.ProjectOnto(view1);
            UV uvOrigin = plane.ProjectOnto(view.Origin);
            XYZ direction = new XYZ(uvView.U - uvOrigin.U, uvView.V - uvOrigin.V, 0);
            if (direction.IsAlmostEqualTo(new XYZ(0, 0, 0)))
                return new Quartile(90);
            return new Quartile(upDirection.GetAngle(direction, normal));

        }

        public static Quartile Getquartile(this XYZ normal, XYZ rightDirection, XYZ upDirection)
        {
            if (normal.IsAlmostEqualTo(XYZ.BasisZ))
                return new Quartile(90);
            if (normal.IsAlmostEqualTo(-XYZ.BasisZ))
                return new Quartile(90);
            Plane plane = Plane.CreateByNormalAndOrigin(normal, new XYZ(0, 0, 0));
            // Shifting a point along normal does not change its projection onto this plane, and
            // normal itself projects to the plane origin. The differences below are therefore the
            // in-plane images of up and right, and the angle is measured from projected up to
            // projected right about Z.
            Transform transform = Transform.CreateTranslation(10 * normal);
            XYZ upPoint = transform.OfPoint(upDirection);
            XYZ rightPoint = transform.OfPoint(rightDirection);
            UV uvUpView = plane.ProjectOnto(upPoint);
            UV uvrightView = plane.ProjectOnto(rightPoint);
            UV uvOrigin = plane.ProjectOnto(normal);
            XYZ upDirection2 = new XYZ(uvUpView.U - uvOrigin.U, uvUpView.V - uvOrigin.V, 0);
            XYZ rightDirection2 = new XYZ(uvrightView.U - uvOrigin.U, uvrightView.V - uvOrigin.V, 0);
            if (upDirection2.IsAlmostEqualTo(new XYZ(0, 0, 0)) || rightDirection2.IsAlmostEqualTo(new XYZ(0, 0, 0)))
                return new Quartile(90);
            return new Quartile(upDirection2.GetAngle(rightDirection2, XYZ.BasisZ));

        }

        /// <summary>
        /// 计算两点之间的一个和数，
        ///在这里用于判定近似相等
        /// </summary>
        /// <param name="dr1">点1</param>
        /// <param name="dr2">点2</param>
        /// <param name="flag">计算和数的算法</param>
        /// <returns></returns>
        public static bool IsNearTo(this XYZ dr1, XYZ dr2, int flag)
        {
            // Flag selects the test: 0 compares lengths exactly, 1 uses Revit's default tolerance,
            // -1 a 0.001 tolerance, 2 per-axis differences of at most 0.001, and 3 the same test
            // on X and Y while requiring either point's Z to be within 0.001 of 10. Any other flag
            // returns false.
            bool equal = false;
            if (dr1 == null)
                throw new ArgumentNullException("dr1");
            if (dr2 == null)
                throw new ArgumentNullException("dr2");
            if (flag == 0)
                return dr1.GetLength() == dr2.GetLength();
            if (flag == 1)
                return dr1.IsAlmostEqualTo(dr2);
            if (flag == -1)
                return dr1.IsAlmostEqualTo(dr2, 0.001);
            if (flag == 2)
                equal = Math.Abs(dr1.X - dr2.X) <= 0.001 && Math.Abs(dr1.Y - dr2.Y) <= 0.001 && Math.Abs(dr1.Z - dr2.Z) <= 0.001 ? true : false;
            if (flag == 3)
                equal = Math.Abs(dr1.X - dr2.X) <= 0.001 && Math.Abs(dr1.Y - dr2.Y) <= 0.001 && (Math.Abs(dr1.Z - 10) <= 0.001 || Math.Abs(dr2.Z - 10) <= 0.001) ? true : false;
            return equal;
        }

        /// <summary>
        /// Returns the nearest point strictly closer than 100 units; when no point qualifies or the
        /// list is empty, the result is null. On a tie the earlier point is kept.
        /// </summary>
        public static XYZ NearToPt(this XYZ pt, List<XYZ> points)
        {
            double num = 100;
            XYZ result = null;
            foreach (XYZ ptN in points)
            {
                double dR = pt.DistanceTo(ptN);
                if (dR < num)
                {
                    num = dR;
                    result = ptN;
                }
            }
            return result;
        }

        public static XYZ ToZero(this XYZ pt)
        {
            // Projects the point onto the XY plane by dropping Z.
            return new XYZ(pt.X, pt.Y, 0);
        }
    }
}
