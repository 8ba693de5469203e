/*
 * Draws a model line for a Line that has been flattened to Z = 0. The line sits on a vertical
 * sketch plane whose normal is the line direction crossed with Z. Endpoints are ordered with
 * VecLessThan, so a reversed input gives the same curve. No transaction is started here, so the
 * caller must already have one open on doc.
 */
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class CreateExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static ModelCurve CreateLineNoTransaction(this Line line, Document doc)
    {
        XYZ pt1 = line.GetEndPoint(0).GetZeroHeightPoint(), pt2 = line.GetEndPoint(1).GetZeroHeightPoint();
        var zVec = (pt2 - pt1).Normalize().CrossProduct(XYZ.BasisZ);
        var plane = Plane.CreateByNormalAndOrigin(zVec, pt1);
        SketchPlane sketchPlane = SketchPlane.Create(doc, plane);
        ModelCurve modelLine;
        if (pt1.VecLessThan(pt2))
            modelLine = doc.Create.NewModelCurve(Line.CreateBound(pt1, pt2), sketchPlane);
        else
            modelLine = doc.Create.NewModelCurve(Line.CreateBound(pt2, pt1), sketchPlane);
        return modelLine;
    }
}
