// A stand-in for Revit's API, written for this project's callers: the section box of a 3D view, which NetHeightAnalysis's plan picture looks down on.
namespace Autodesk.Revit.DB
{
    public partial class View3D
    {
        public BoundingBoxXYZ GetSectionBox() => sectionBox ?? new BoundingBoxXYZ();
    }
}
