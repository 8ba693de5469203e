// A stand-in for Revit's API, written for this project's callers: the UI application that a UI document belongs to.
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        private UIApplication application;

        /// <summary>The UI application of this document; one is made over the document's application when none was given.</summary>
        public UIApplication Application
        {
            get { return application ?? (application = new UIApplication(Document.Application) { ActiveUIDocument = this }); }
            internal set { application = value; }
        }
    }
}
