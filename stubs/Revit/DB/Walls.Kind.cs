// A stand-in for Revit's API, written for this project's callers: the kind of a wall type.
namespace Autodesk.Revit.DB
{
    public enum WallKind { Unknown = -1, Basic = 0, Curtain = 1, Stacked = 2 }

    public partial class WallType
    {
        public WallKind Kind { get; internal set; } = WallKind.Basic;
    }
}
