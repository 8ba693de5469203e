// A stand-in for Revit's API, written for this project's callers: a view window's view and its zoom corners as two out values, and a view's model-to-projection transforms (ViewSynOpen).
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIView
    {
        /// <summary>The view shown in this window, looked up in the host's active document.</summary>
        public View ActiveView => ExternalEvent.Host?.ActiveUIDocument?.Document?.GetElement(ViewId) as View;

        public void GetZoomCorners(out XYZ corner1, out XYZ corner2)
        {
            var corners = GetZoomCorners();
            corner1 = corners[0];
            corner2 = corners[1];
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        /// <summary>Model to projection: the view's frame (right, up, view direction at its origin), inverted.</summary>
        public IList<Transform> GetModelToProjectionTransforms()
        {
            var t = Transform.Identity;
            t.Origin = Origin;
            t.BasisX = RightDirection;
            t.BasisY = UpDirection;
            t.BasisZ = ViewDirection;
            return new List<Transform> { t.Inverse };
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class PlanarFace
    {
        /// <summary>Where a line's segment crosses the face's plane: Overlap with that point, else Disjoint (the face's bounds are not checked).</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = null;
            var a = curve.GetEndPoint(0);
            var b = curve.GetEndPoint(1);
            var da = (a - Origin).DotProduct(FaceNormal);
            var db = (b - Origin).DotProduct(FaceNormal);
            if (System.Math.Abs(da - db) < 1e-9 || da * db > 0)
            {
                return SetComparisonResult.Disjoint;
            }
            var t = da / (da - db);
            var point = a + (b - a) * t;
            resultArray = new IntersectionResultArray(new[] { new IntersectionResult { XYZPoint = point } });
            return SetComparisonResult.Overlap;
        }
    }
}
