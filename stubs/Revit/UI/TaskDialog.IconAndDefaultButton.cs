// A stand-in for Revit's API, written for this project's callers: the TaskDialog icon and default button that TelnoTra's view-state check sets.
namespace Autodesk.Revit.UI
{
    public enum TaskDialogIcon { TaskDialogIconNone, TaskDialogIconWarning, TaskDialogIconError, TaskDialogIconInformation, TaskDialogIconShield }

    public partial class TaskDialog
    {
        public TaskDialogIcon MainIcon { get; set; }

        /// <summary>The button the stand-in answers with.</summary>
        public TaskDialogResult DefaultButton { get; set; }
    }
}
