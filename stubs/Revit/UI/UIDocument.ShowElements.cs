// A stand-in for Revit's API, written for this project's callers: showing an element in the view (nothing to show here).
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        public void ShowElements(Autodesk.Revit.DB.Element element) { }
    }
}
