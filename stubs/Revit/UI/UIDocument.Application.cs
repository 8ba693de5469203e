// A stand-in for Revit's API, written for this project's callers: the UI application a UI document belongs to.
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        private UIApplication application;

        /// <summary>The UI application of the document's application, with this document active.</summary>
        public UIApplication Application => application ?? (application = new UIApplication(Document.Application) { ActiveUIDocument = this });
    }
}
