// A stand-in for Revit's API, written for this project's callers: 001_CalreRen's core and UI helpers (CAD imports, categories, curved faces).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class CategorySet : IEnumerable
    {
        public bool IsEmpty => items.Count == 0;
    }

    /// <summary>An imported or linked CAD drawing placed in the model.</summary>
    public partial class ImportInstance : Instance { }

    /// <summary>A curved face: the stand-in has no kernel, so it answers with the plainest values. Element boxes never have one.</summary>
    public abstract partial class CurvedFace : Face
    {
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        public override double Area => 0;
        public override IList<CurveLoop> GetEdgesAsCurveLoops() => new List<CurveLoop>();
        public override IntersectionResult Project(XYZ point) => null;
        public override Transform ComputeDerivatives(UV point) => Transform.Identity;
    }

    public partial class CylindricalFace : CurvedFace
    {
        public XYZ Axis { get; internal set; } = XYZ.BasisZ;
    }

    public partial class ConicalFace : CurvedFace { }
    public partial class RuledFace : CurvedFace { }
    public partial class HermiteFace : CurvedFace { }
    public partial class RevolvedFace : CurvedFace { }

    public partial class Element
    {
        /// <summary>The view that owns a view-specific element; model elements have none.</summary>
        public ElementId TypeId => GetTypeId();
    }

    public partial class Grid
    {
        public Reference Reference => new Reference(this) { ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_LINEAR };
    }

    /// <summary>Reads a parameter of an element for a filter rule.</summary>
    public partial class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }
        public ElementId Parameter { get; }
        internal string StringValue(Element e) => e.get_Parameter((BuiltInParameter)Parameter.IntegerValue)?.AsString();
    }

    public abstract partial class FilterStringRuleEvaluator
    {
        internal abstract bool Evaluate(string value, string ruleString, bool caseSensitive);
    }

    public partial class FilterStringEquals : FilterStringRuleEvaluator
    {
        internal override bool Evaluate(string value, string ruleString, bool caseSensitive)
            => string.Equals(value, ruleString, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
    }

    public partial class FilterStringRule
    {
        private readonly ParameterValueProvider provider;
        private readonly FilterStringRuleEvaluator evaluator;
        private readonly string ruleString;
        private readonly bool caseSensitive;

        public FilterStringRule(ParameterValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
        {
            provider = valueProvider; this.evaluator = evaluator; this.ruleString = ruleString; this.caseSensitive = caseSensitive;
        }

        internal bool Passes(Element e)
        {
            var v = provider.StringValue(e);
            return v != null && evaluator.Evaluate(v, ruleString, caseSensitive);
        }
    }

    public partial class ElementParameterFilter : ElementFilter
    {
        private readonly FilterStringRule rule;
        public ElementParameterFilter(FilterStringRule rule) { this.rule = rule; }
        internal override bool Passes(Element element) => rule.Passes(element);
    }

    /// <summary>A chain of straight segments through its points.</summary>
    public partial class PolyLine : GeometryObject
    {
        private readonly List<XYZ> points;
        internal PolyLine(IEnumerable<XYZ> points) { this.points = points.ToList(); }
        public int NumberOfCoordinates => points.Count;
        public IList<XYZ> GetCoordinates() => points.ToList();
        public XYZ GetCoordinate(int index) => points[index];
        public static PolyLine Create(IList<XYZ> coordinates) => new PolyLine(coordinates);
    }
}
