// A stand-in for Revit's API, written for this project's callers: TaskDialog options that 001_CalreRen's message dialog sets.
namespace Autodesk.Revit.UI
{
    public partial class TaskDialog
    {
        public bool TitleAutoPrefix { get; set; } = true;
        public bool AllowCancellation { get; set; } = true;
    }
}
