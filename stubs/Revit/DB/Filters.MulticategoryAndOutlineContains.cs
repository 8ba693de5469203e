// A stand-in for Revit's API, written for this project's callers: the multi-category filter and Outline.Contains that WireModel uses.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementMulticategoryFilter : ElementFilter
    {
        private readonly List<ElementId> categoryIds;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) { categoryIds = categories.Select(c => new ElementId(c)).ToList(); }
        internal override bool Passes(Element element) => element.Category != null && categoryIds.Contains(element.Category.Id);
    }

    public partial class Outline
    {
        public bool Contains(XYZ point, double tolerance)
            => point.X >= MinimumPoint.X - tolerance && point.X <= MaximumPoint.X + tolerance
            && point.Y >= MinimumPoint.Y - tolerance && point.Y <= MaximumPoint.Y + tolerance
            && point.Z >= MinimumPoint.Z - tolerance && point.Z <= MaximumPoint.Z + tolerance;
    }
}
