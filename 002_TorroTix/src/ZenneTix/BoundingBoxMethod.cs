/*
 * Builds a Revit Solid from a BoundingBoxXYZ. It draws the box's bottom rectangle in model space
 * and extrudes it along the Z axis of the box transform. With full set, the extrusion covers the
 * box's height. Otherwise it is a thin slab 0.05 internal units thick at the bottom face.
 */
namespace ZenneTix
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;

    using System.Collections.Generic;
    using Autodesk.Revit.UI;
    using System.Runtime.CompilerServices;

    /// <summary> 包围盒 </summary>
    internal static class BoundingBoxMethod
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Solid GetSolid(this BoundingBoxXYZ box, bool full)
        {
            var transform = box.Transform;
            var min = box.Min;
            var max = box.Max;
            // Min and Max are in the box's own coordinates, so each corner is mapped through
            // Transform before the lines are built; all four corners use Min.Z.
            var bottom1 = transform.OfPoint(new XYZ(min.X, min.Y, min.Z));
            var bottom2 = transform.OfPoint(new XYZ(max.X, min.Y, min.Z));
            var bottom3 = transform.OfPoint(new XYZ(max.X, max.Y, min.Z));
            var bottom4 = transform.OfPoint(new XYZ(min.X, max.Y, min.Z));
            // The corners go min-min, max-min, max-max, min-max, which closes the rectangle in
            // order as CurveLoop.Create requires.
            var outline = CurveLoop.Create(new List<Curve>
            {
                Line.CreateBound(bottom1, bottom2),
                Line.CreateBound(bottom2, bottom3),
                Line.CreateBound(bottom3, bottom4),
                Line.CreateBound(bottom4, bottom1)
            });
            var loops = new List<CurveLoop> { outline };
            // Height is Max.Z minus Min.Z measured along BasisZ; for example, Min.Z 0 and Max.Z 3
            // give a 3-foot-tall solid.
            if (full)
                return GeometryCreationUtilities.CreateExtrusionGeometry(loops, transform.BasisZ, max.Z - min.Z);
            return GeometryCreationUtilities.CreateExtrusionGeometry(loops, transform.BasisZ, 0.05);
        }
    }
}
