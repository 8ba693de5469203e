// A stand-in for Revit's API, written for this project's callers: floors.
namespace Autodesk.Revit.DB
{
    public partial class Floor : Element { }
}
