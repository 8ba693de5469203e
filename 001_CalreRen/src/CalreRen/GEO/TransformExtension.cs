/*
 * Draws a transform's coordinate frame as three model curves in the active view, inside one
 * transaction. Per-element overrides colour the X axis red, Y green and Z blue. The file also maps
 * every curve of a CurveArray through a transform.
 */
using Autodesk.Revit.DB;
using System.Runtime.CompilerServices;

namespace CalreRen.GEO
{
    public static class TransformExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateTransformModelCurve(this Transform transform, Document document)
        {
            View view = document.ActiveView;
            document.ExecuteTransaction("CreateTransformModelCurve", () =>
            {
                // Each axis line runs from Origin along the basis vector itself, so its length
                // equals that vector's length. The colour overrides are set on ActiveView only, so
                // other views show the curves without these colours.
                ModelCurve xCurve = CurveExtension.NewCurve(Line.CreateBound(transform.Origin, transform.Origin.Add(transform.BasisX)), document);
                OverrideGraphicSettings xCurveOgs = view.GetElementOverrides(xCurve.Id);
                xCurveOgs.SetProjectionLineColor(new Color(0xFF, 0, 0));
                view.SetElementOverrides(xCurve.Id, xCurveOgs);
                ModelCurve yCurve = CurveExtension.NewCurve(Line.CreateBound(transform.Origin, transform.Origin.Add(transform.BasisY)), document);
                OverrideGraphicSettings yCurveOgs = view.GetElementOverrides(yCurve.Id);
                yCurveOgs.SetProjectionLineColor(new Color(0, 0xFF, 0));
                view.SetElementOverrides(yCurve.Id, yCurveOgs);
                ModelCurve zCurve = CurveExtension.NewCurve(Line.CreateBound(transform.Origin, transform.Origin.Add(transform.BasisZ)), document);
                OverrideGraphicSettings zCurveOgs = view.GetElementOverrides(zCurve.Id);
                zCurveOgs.SetProjectionLineColor(new Color(0, 0, 0xFF));
                view.SetElementOverrides(zCurve.Id, zCurveOgs);
            });
            return;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CurveArray OfCurveArray(this Transform transform, CurveArray curveArray)
        {
            // Builds a new array of transformed copies in the same order and leaves the input
            // array unchanged.
            CurveArray arr = new CurveArray();
            for (int i = 0; i < curveArray.Size; i++)
            {
                Curve curve1 = curveArray.get_Item(i);
                Curve bindCurve = curve1.CreateTransformed(transform);
                arr.Append(bindCurve);
            }
            return arr;
        }
    }
}
