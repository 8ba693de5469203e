using Autodesk.Revit.UI;

namespace MellaLia
{
    public partial class CreateExternalEvent
    {
        /// <summary>
        /// Revit calls this when the event fires: runs the work that was handed in.
        /// </summary>
        public void Execute(UIApplication app)
        {
            ExecuteAction(app);
        }

        public string GetName()
        {
            return Name;
        }
    }
}
