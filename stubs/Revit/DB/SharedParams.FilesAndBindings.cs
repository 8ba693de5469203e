// A stand-in for Revit's API, written for this project's callers: shared parameter files and bindings, floor types, curve arrays, rotations, pipe routing sizes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB
{
    public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo }

    public enum BuiltInParameterGroup { INVALID = -1, PG_DATA, PG_TEXT, PG_IDENTITY_DATA, PG_CONSTRAINTS, PG_GEOMETRY, PG_GENERAL }

    public partial class CategorySet : IEnumerable
    {
        private readonly List<Category> items = new List<Category>();
        public int Size => items.Count;
        public bool Insert(Category category) { if (category == null || items.Contains(category)) return false; items.Add(category); return true; }
        public bool Contains(Category category) => items.Contains(category);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public abstract partial class Binding { }

    public abstract partial class ElementBinding : Binding
    {
        public CategorySet Categories { get; set; }
    }

    public partial class InstanceBinding : ElementBinding { }

    public partial class TypeBinding : ElementBinding { }

    /// <summary>The document's parameter bindings: a bound definition gives the elements of its categories a parameter of its name
    /// (instances for an instance binding, types for a type binding).</summary>
    public partial class BindingMap
    {
        private readonly Document document;
        internal BindingMap(Document document) { this.document = document; }

        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(Bound(document).Keys.ToList());

        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            if (Bound(document).Keys.Any(d => d.Name == key.Name)) return false;
            return ReInsert(key, item, parameterGroup);
        }

        /// <summary>
        /// The parameterGroup argument is ignored here, while Revit uses it to choose the group the
        /// bound parameter is shown under in element properties.
        /// </summary>
        public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            document.EnsureTransaction();
            Bound(document)[key] = item;
            var binding = (ElementBinding)item;
            foreach (var e in document.AllElements.Where(e => e.Category != null && binding.Categories.Cast<Category>().Any(c => c.Id == e.Category.Id)
                && (e is ElementType) == (item is TypeBinding) && e.LookupParameter(key.Name) == null))
            {
                // Only elements already in the document get the parameter, each with an empty text
                // value whatever the definition's type; Revit also applies a binding to elements
                // of those categories created later, and sizes the parameter's storage by the
                // definition's spec.
                e.AddParameter(key.Name, "").Definition = key;
            }
            return true;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, Dictionary<Definition, Binding>> bindings
            = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, Dictionary<Definition, Binding>>();

        private static Dictionary<Definition, Binding> Bound(Document document) => bindings.GetOrCreateValue(document);
    }

    public partial class DefinitionBindingMapIterator
    {
        private readonly List<Definition> keys;
        private int index = -1;
        internal DefinitionBindingMapIterator(List<Definition> keys) { this.keys = keys; }
        public bool MoveNext() => ++index < keys.Count;
        public Definition Key => keys[index];
    }

    public partial class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, Guid guid, DefinitionGroup group) : base(name) { GUID = guid; OwnerGroup = group; }
        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
        public bool Visible { get; internal set; } = true;
    }

    public partial class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }
        public bool Visible { get; set; } = true;
        public Guid GUID { get; set; } = Guid.NewGuid();
    }

    public partial class Definitions : IEnumerable
    {
        private readonly List<Definition> items = new List<Definition>();
        private readonly DefinitionGroup group;
        internal Definitions(DefinitionGroup group) { this.group = group; }
        public int Size => items.Count;
        public Definition get_Item(string name) => items.FirstOrDefault(d => d.Name == name);
        internal void Add(Definition definition) { items.Add(definition); }
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            // The options' Type and UserModifiable are not passed on, so the new definition
            // reports ParameterType Invalid; in Revit, Create gives the definition the requested
            // type.
            var definition = new ExternalDefinition(options.Name, options.GUID, group) { Visible = options.Visible };
            items.Add(definition);
            return definition;
        }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; Definitions = new Definitions(this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public partial class DefinitionGroups : IEnumerable
    {
        private readonly List<DefinitionGroup> items = new List<DefinitionGroup>();
        public int Size => items.Count;
        public DefinitionGroup get_Item(string name) => items.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name) { var g = new DefinitionGroup(name); items.Add(g); return g; }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>A shared parameter file, read from its GROUP and PARAM lines (fields split at tabs or spaces).</summary>
    public partial class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            var ids = new Dictionary<string, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(filename))
            {
                var f = line.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length >= 3 && f[0] == "GROUP")
                {
                    ids[f[1]] = Groups.Create(string.Join(" ", f.Skip(2)));
                }
                else if (f.Length >= 5 && f[0] == "PARAM" && Guid.TryParse(f[1], out var guid))
                {
                    var group = f.Skip(4).Where(ids.ContainsKey).Select(id => ids[id]).FirstOrDefault();
                    // Only the GUID, name and group columns are read, so a definition from the
                    // file reports ParameterType Invalid and Visible true, whereas Revit takes
                    // both from the file's data type and visibility columns.
                    group?.Definitions.Add(new ExternalDefinition(f[2], guid, group));
                }
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; } = new DefinitionGroups();
    }

    public partial class ProjectInfo : Element { }

    public partial class Document
    {
        public BindingMap ParameterBindings => new BindingMap(this);

        /// <summary>The model's project information element (a "ProjectInfo" in the model file), or null.</summary>
        public ProjectInfo ProjectInformation => AllElements.OfType<ProjectInfo>().FirstOrDefault();
    }

    public partial class FloorType : ElementType { }

    public partial class CurveArray : IEnumerable
    {
        private readonly List<Curve> items = new List<Curve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Curve curve) { items.Add(curve); }
        public Curve get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class Transform
    {
        /// <summary>A rotation by the angle (radians, right-handed) about the axis through the point.</summary>
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            var k = axis.Normalize();
            XYZ Rotate(XYZ v) => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            var t = new Transform { BasisX = Rotate(XYZ.BasisX), BasisY = Rotate(XYZ.BasisY), BasisZ = Rotate(XYZ.BasisZ) };
            t.Origin = origin - t.OfVector(origin);
            return t;
        }
    }

    public enum RoutingPreferenceRuleGroupType { Undefined = -1, Elbows, Junctions, Crosses, Transitions, Unions, MechanicalJoints, Segments, TransitionsRectangularToRound, TransitionsRectangularToOval, TransitionsOvalToRound, Caps }

    public abstract partial class RoutingCriterionBase { }

    public partial class PrimarySizeCriterion : RoutingCriterionBase
    {
        public PrimarySizeCriterion(double minimumSize, double maximumSize) { MinimumSize = minimumSize; MaximumSize = maximumSize; }
        public double MinimumSize { get; set; }
        public double MaximumSize { get; set; }
    }

    public partial class RoutingPreferenceRule
    {
        private readonly List<RoutingCriterionBase> criteria = new List<RoutingCriterionBase>();
        public RoutingPreferenceRule(ElementId MEPPartId, string description) { this.MEPPartId = MEPPartId; Description = description; }
        public ElementId MEPPartId { get; set; }
        public string Description { get; set; }
        public void AddCriterion(RoutingCriterionBase criterion) { criteria.Add(criterion); }
        public RoutingCriterionBase GetCriterion(int index) => criteria[index];
        public int NumberOfCriteria => criteria.Count;
    }

    public partial class RoutingPreferenceManager
    {
        private readonly Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>> rules = new Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>>();
        private List<RoutingPreferenceRule> Group(RoutingPreferenceRuleGroupType g) => rules.TryGetValue(g, out var l) ? l : rules[g] = new List<RoutingPreferenceRule>();
        public int GetNumberOfRules(RoutingPreferenceRuleGroupType groupType) => Group(groupType).Count;
        public RoutingPreferenceRule GetRule(RoutingPreferenceRuleGroupType groupType, int index) => Group(groupType)[index];
        public void AddRule(RoutingPreferenceRuleGroupType groupType, RoutingPreferenceRule rule) { Group(groupType).Add(rule); }
    }

    public partial class MEPSize
    {
        public MEPSize(double nominalDiameter, double innerDiameter, double outerDiameter, bool usedInSizeLists, bool usedInSizing)
        {
            NominalDiameter = nominalDiameter; InnerDiameter = innerDiameter; OuterDiameter = outerDiameter; UsedInSizeLists = usedInSizeLists; UsedInSizing = usedInSizing;
        }
        public double NominalDiameter { get; }
        public double InnerDiameter { get; }
        public double OuterDiameter { get; }
        public bool UsedInSizeLists { get; }
        public bool UsedInSizing { get; }
    }

    public partial class Segment : Element
    {
        private readonly List<MEPSize> sizes = new List<MEPSize>();
        public ICollection<MEPSize> GetSizes() => sizes.ToList();
        public void AddSize(MEPSize size) { sizes.Add(size); }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipeType
    {
        private RoutingPreferenceManager routingPreferenceManager;
        /// <summary>
        /// The manager starts with no rules until AddRule is called, unlike Revit, where a pipe
        /// type's manager holds that type's routing rules.
        /// </summary>
        public RoutingPreferenceManager RoutingPreferenceManager => routingPreferenceManager ?? (routingPreferenceManager = new RoutingPreferenceManager());
    }

    public partial class PipeSegment : Segment { }
}

namespace Autodesk.Revit.Creation
{
    /// <summary>The application's creation object (app.Create).</summary>
    public partial class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding { Categories = categorySet };
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding { Categories = categorySet };
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Autodesk.Revit.Creation.Application Create => new Autodesk.Revit.Creation.Application();

        public string SharedParametersFilename { get; set; } = "";

        /// <summary>The shared parameter file that SharedParametersFilename names; null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile()
            => File.Exists(SharedParametersFilename) ? new DefinitionFile(SharedParametersFilename) : null;
    }
}
