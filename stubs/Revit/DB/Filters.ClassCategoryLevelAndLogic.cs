// A stand-in for Revit's API, written for this project's callers: element filters by class, category, level and logic (ElementFilter and WherePasses are in Geometry.ArcsAndCurveLoops.cs).
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        private readonly bool inverted;
        public ElementClassFilter(Type type) : this(type, false) { }
        /// <summary>
        /// Any Type is accepted here, while Revit's ElementClassFilter throws an ArgumentException
        /// for types it does not support, such as API-only subclasses like Room.
        /// </summary>
        public ElementClassFilter(Type type, bool inverted) { this.type = type; this.inverted = inverted; }
        internal override bool Passes(Element element) => type.IsInstanceOfType(element) != inverted;
    }

    public partial class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId categoryId;
        private readonly bool inverted;
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted = false) { this.categoryId = categoryId; this.inverted = inverted; }
        internal override bool Passes(Element element) => (element.Category != null && element.Category.Id == categoryId) != inverted;
    }

    public partial class ElementLevelFilter : ElementFilter
    {
        private readonly ElementId levelId;
        private readonly bool inverted;
        public ElementLevelFilter(ElementId levelId) : this(levelId, false) { }
        public ElementLevelFilter(ElementId levelId, bool inverted) { this.levelId = levelId; this.inverted = inverted; }
        internal override bool Passes(Element element) => (element.LevelId == levelId) != inverted;
    }

    public partial class LogicalAndFilter : ElementFilter
    {
        private readonly ElementFilter[] filters;
        public LogicalAndFilter(ElementFilter first, ElementFilter second) { filters = new[] { first, second }; }
        public LogicalAndFilter(System.Collections.Generic.IList<ElementFilter> filters) { this.filters = filters.ToArray(); }
        internal override bool Passes(Element element) => filters.All(f => f.Passes(element));
    }

    public partial class LogicalOrFilter : ElementFilter
    {
        private readonly ElementFilter[] filters;
        public LogicalOrFilter(ElementFilter first, ElementFilter second) { filters = new[] { first, second }; }
        public LogicalOrFilter(System.Collections.Generic.IList<ElementFilter> filters) { this.filters = filters.ToArray(); }
        internal override bool Passes(Element element) => filters.Any(f => f.Passes(element));
    }
}
