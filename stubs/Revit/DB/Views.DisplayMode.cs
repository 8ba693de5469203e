// A stand-in for Revit's API, written for this project's callers: a view's display mode (wireframe, hidden line, shading, ...).
namespace Autodesk.Revit.DB
{
    public enum DisplayMode { Wireframe, HLR, Shading, ShadingWithEdges, Realistic, FlatColors }

    public partial class View
    {
        public DisplayMode DisplayMode { get; set; } = DisplayMode.HLR;
    }
}
