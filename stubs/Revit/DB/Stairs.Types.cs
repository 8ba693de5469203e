// A stand-in for Revit's API, written for this project's callers: stair, railing and top-rail types.

namespace Autodesk.Revit.DB.Architecture
{
    public partial class StairsType : ElementType { }

    public partial class RailingType : ElementType { }

    public partial class TopRailType : ElementType { }
}
