// A stand-in for Revit's API, written for this project's callers: undo and redo from the quick access toolbar.
using System.Collections.Generic;

namespace UIFrameworkServices
{
    public static partial class QuickAccessToolBarService
    {
        /// <summary>The stand-in keeps no undo history: each request (undo or redo, and how many steps) is recorded and nothing is undone.</summary>
        public static IList<(bool undo, int count)> Requests { get; } = new List<(bool undo, int count)>();

        public static void performMultipleUndoRedoOperations(bool undo, int count)
        {
            Requests.Add((undo, count));
        }
    }
}
