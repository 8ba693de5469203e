/*
 * Extension helpers for Revit curves that pick a start or middle point and turn a Line or an Arc
 * into a ModelCurve. NewCurve sends Lines to NewLine and builds an Arc's sketch plane itself,
 * because each kind needs a plane that contains the curve.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace CalreRen.GEO
{
    public static class CurveExtension
    {
        private const double Tolerance = 0.0001;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetFirstPoint(this Curve curve)
        {
            // Lines return endpoint 0 directly. For other curves, the first tessellation point is
            // compared with both endpoints and the closer endpoint is returned, so the result
            // follows tessellation order.
            if (curve is Line)
                return curve.GetEndPoint(0);
            var point = curve.Tessellate().First();
            var dis1 = curve.GetEndPoint(0).DistanceTo(point);
            var dis2 = curve.GetEndPoint(1).DistanceTo(point);
            if (dis1 < dis2)
                return curve.GetEndPoint(0);
            else
                return curve.GetEndPoint(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static XYZ GetMidlePoint(this Curve curveBound)
        {
            // Lines and arcs are evaluated at normalized parameter 0.5. Other curves take the
            // tessellation point at index Count / 2 - 1, so 5 points give index 1 and 6 points
            // give index 2.
            if (curveBound is Line || curveBound is Arc)
                return curveBound.Evaluate(0.5, true);

            return curveBound.Tessellate()[curveBound.Tessellate().Count / 2 - 1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ModelCurve NewCurve(this Curve curve, Document doc)
        {
            ModelCurve modelLine = null;
            // An arc is drawn on a horizontal plane through its center. Curves that are neither
            // Arc nor Line give null.
            if (curve is Arc)
            {
                var arc = curve as Arc;
                var newPlane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, arc.Center);
                var sketchPlane = SketchPlane.Create(doc, newPlane);
                modelLine = doc.Create.NewModelCurve(curve, sketchPlane);
            }
            else if (curve is Line)
            {
                modelLine = NewLine(doc, curve as Line);
            }
            return modelLine;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ModelCurve NewLine(Document doc, Line line)
        {
            var p0 = line.GetEndPoint(0);
            var p1 = line.GetEndPoint(1);
            var p2 = XYZ.BasisZ;
            // The plane passes through both endpoints and the point (0,0,1), with BasisZ used as a
            // position. Plane.CreateByThreePoints needs the three points not to be collinear.
            var newPlane = Plane.CreateByThreePoints(p0, p1, p2);
            var sketchPlane = SketchPlane.Create(doc, newPlane);
            var modelLine = doc.Create.NewModelCurve(line, sketchPlane);

            return modelLine;
        }
    }
}
