/*
 * Extension methods on Revit's BoundingBoxXYZ that turn a box into an extruded Solid, test whether
 * a point lies inside a padded box, and find the box centre. ContainPt and Center go through the
 * box's Transform, while ToSolid builds only from the raw Min and Max, so its solid stays in the
 * box's local frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Dim
{

    public static class BoundingBoxXYZExt
    {

        /// <summary>
        /// Builds a rectangle from the four corners at Min.Z, going p1(minX,minY) to p2(minX,maxY)
        /// to p3(maxX,maxY) to p4(maxX,minY), and extrudes it by the box height along the loop's
        /// normal. For example, Min.Z 0 and Max.Z 3 give a height of 3.
        /// </summary>
        public static Solid ToSolid(this BoundingBoxXYZ bbox)
        {
            XYZ p1 = bbox.Min;
            XYZ p2 = new XYZ(bbox.Min.X, bbox.Max.Y, bbox.Min.Z);
            XYZ p3 = new XYZ(bbox.Max.X, bbox.Max.Y, bbox.Min.Z);
            XYZ p4 = new XYZ(bbox.Max.X, bbox.Min.Y, bbox.Min.Z);
            Line item = bbox.ConvertPt2Line(p1, p2);
            Line item2 = bbox.ConvertPt2Line(p2, p3);
            Line item3 = bbox.ConvertPt2Line(p3, p4);
            Line item4 = bbox.ConvertPt2Line(p4, p1);
            List<Curve> curves = new List<Curve>
            {
                item,
                item2,
                item3,
                item4
            };
            double height = bbox.Max.Z - bbox.Min.Z;
            CurveLoop curveLoop = CurveLoop.Create(curves);
            XYZ normal = curveLoop.Normal(0.0);
            List<CurveLoop> loops = new List<CurveLoop>
            {
                curveLoop
            };
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(loops, normal, height);
            Solid result;
            // The extrusion direction follows the loop's own normal. If that gives a solid with
            // near-zero volume, it is rebuilt along the negated, normalized normal.
            if (!solid.Volume.NearlyEqual(0.0))
            {
                result = solid;
            }
            else
            {
                XYZ normalize = normal.Negate().Normalize();
                Solid solid2 = GeometryCreationUtilities.CreateExtrusionGeometry(loops, normalize, height);
                result = solid2;
            }
            return result;
        }

        /// <summary>
        /// Maps pt into the box's local frame with the inverse transform, then checks each axis
        /// against Min and Max widened by 0.1 on both sides. For example, with Max.X 10 a local X
        /// of 10.05 still counts as inside.
        /// </summary>
        public static bool ContainPt(this BoundingBoxXYZ bbox, XYZ pt)
        {
            Transform transform = bbox.Transform;
            XYZ xYZ = transform.Inverse.OfPoint(pt);
            return xYZ.X.InRange(bbox.Min.X - 0.1, bbox.Max.X + 0.1) && xYZ.Y.InRange(bbox.Min.Y - 0.1, bbox.Max.Y + 0.1) && xYZ.Z.InRange(bbox.Min.Z - 0.1, bbox.Max.Z + 0.1);
        }

        public static XYZ Center(this BoundingBoxXYZ bbox)
        {
            Transform transform = bbox.Transform;

            // The Min/Max midpoint is a local-frame point, so it is passed through Transform to
            // give model coordinates.
            return transform.OfPoint((bbox.Max + bbox.Min) / 2.0);
        }
    }
}
