// A stand-in for Revit's API, written for this project's callers: the buttons a person presses on the next task dialogs.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public partial class TaskDialog
    {
        private static readonly Queue<TaskDialogResult> answers = new Queue<TaskDialogResult>();

        /// <summary>Queues the button pressed on the next dialog, in place of its default; a test's own call.</summary>
        public static void QueueAnswer(TaskDialogResult answer) => answers.Enqueue(answer);
    }
}
