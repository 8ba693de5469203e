// A stand-in for Revit's API, written for this project's callers: model and detail lines, reference plane normals, building-story levels, edge array items.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ModelCurve : Element
    {
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
    }

    public partial class ModelLine : ModelCurve { }

    public partial class DetailLine : DetailCurve { }

    public partial class ReferencePlane
    {
        /// <summary>A plane drawn in plan stands upright: its normal is square to the drawn line and level.</summary>
        public XYZ Normal => (FreeEnd - BubbleEnd).CrossProduct(XYZ.BasisZ).Normalize();
    }

    public partial class Level
    {
        public bool IsBuildingStory { get; internal set; } = true;
    }

    public partial class EdgeArray
    {
        public Edge get_Item(int index) => items[index];
    }

    public partial class EdgeArrayArray
    {
        public EdgeArray get_Item(int index) => items[index];
    }
}
