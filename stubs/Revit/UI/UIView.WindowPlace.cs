// A stand-in for Revit's API, written for this project's callers: where the view window stands on the screen, which a test may move.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIView
    {
        /// <summary>The view window's place on the screen (left, top, right, bottom) that GetWindowRectangle answers; a test's own setting.</summary>
        public static Rectangle WindowPlace { get; set; } = new Rectangle(0, 0, 1280, 800);
    }
}
