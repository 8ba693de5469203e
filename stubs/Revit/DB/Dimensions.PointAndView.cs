// A stand-in for Revit's API, written for this project's callers: the point geometry object and a dimension's view (DimensionExt).
namespace Autodesk.Revit.DB
{
    /// <summary>A point in a geometry: what a reference to a point resolves to.</summary>
    public partial class Point : GeometryObject
    {
    }

    public partial class Dimension
    {
        /// <summary>The view in which the dimension is drawn.</summary>
        public View View => Document?.GetElement(OwnerViewId) as View;
    }
}
