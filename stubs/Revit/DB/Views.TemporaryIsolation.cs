// A stand-in for Revit's API, written for this project's callers: temporary isolation in a view, showing one element, disposable collectors, the box around a geometry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        /// <summary>Only these elements show in the view until the temporary mode ends; made inside a transaction. The stand-in draws no view, so it keeps no list of them.</summary>
        public void IsolateElementsTemporary(ICollection<ElementId> elementIds)
        {
            Document.EnsureTransaction();
        }
    }

    public partial class FilteredElementCollector : IDisposable
    {
        public void Dispose() { }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        public void ShowElements(Autodesk.Revit.DB.ElementId elementId) => ShowElements(new List<Autodesk.Revit.DB.ElementId> { elementId });
    }
}

namespace Autodesk.Revit.DB
{
    public partial class GeometryElement
    {
        /// <summary>The box around the solids of the geometry; an empty box at the origin when there are none.</summary>
        public BoundingBoxXYZ GetBoundingBox()
        {
            var boxes = this.OfType<Solid>().Select(s => s.GetBoundingBox()).ToList();
            if (boxes.Count == 0)
                return new BoundingBoxXYZ { Min = XYZ.Zero, Max = XYZ.Zero };
            return new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z))
            };
        }
    }
}
