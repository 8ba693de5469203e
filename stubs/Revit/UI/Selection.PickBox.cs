// A stand-in for Revit's API, written for this project's callers: picking a box, and whether an element is hidden in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum PickBoxStyle { Crossing, Enclosing, Directional }

    /// <summary>A box picked in a view: its corners.</summary>
    public partial class PickedBox
    {
        internal PickedBox(XYZ min, XYZ max) { Min = min; Max = max; }
        public XYZ Min { get; }
        public XYZ Max { get; }
    }

    public partial class Selection
    {
        /// <summary>A box whose corners are the next two points the host queued; with fewer queued, the pick is cancelled.</summary>
        public PickedBox PickBox(PickBoxStyle style, string statusPrompt)
        {
            var a = PickPoint(statusPrompt);
            var b = PickPoint(statusPrompt);
            return new PickedBox(new XYZ(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Min(a.Z, b.Z)),
                new XYZ(System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y), System.Math.Max(a.Z, b.Z)));
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The stand-in hides nothing in views.</summary>
        public bool IsHidden(View view) => false;
    }
}
