// A stand-in for Revit's API, written for this project's callers: the UI application that a UI document belongs to.
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {

    }
}
