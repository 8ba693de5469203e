// A stand-in for Revit's API, written for this project's callers: elements held in memory by a Document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IComparable<ElementId>, IEquatable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        /// <summary>
        /// The long is cast to int, so an id outside int range wraps. Revit keeps the full 64-bit
        /// value.
        /// </summary>
        public ElementId(long id) { IntegerValue = (int)id; }
        public ElementId(BuiltInParameter id) { IntegerValue = (int)id; }
        public ElementId(BuiltInCategory id) { IntegerValue = (int)id; }

        public int IntegerValue { get; }
        public long Value => IntegerValue;
        public static ElementId InvalidElementId => new ElementId(-1);

        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other.IntegerValue);
        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public partial class Definition
    {
        public Definition(string name) { Name = name; }
        public string Name { get; }
    }

    public partial class Parameter
    {
        private object value;

        internal Parameter(Element owner, string name, BuiltInParameter builtIn, StorageType storageType)
        {
            Element = owner;
            Definition = new Definition(name);
            BuiltInParameter = builtIn;
            StorageType = storageType;
        }

        public Element Element { get; }
        public Definition Definition { get; internal set; }
        public BuiltInParameter BuiltInParameter { get; }
        public StorageType StorageType { get; private set; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue => value != null;
        public ElementId Id => new ElementId((int)BuiltInParameter);

        public double AsDouble() => value is double d ? d : value is int i ? i : 0;
        public int AsInteger() => value is int i ? i : value is double d ? (int)d : 0;
        public string AsString() => value as string;
        public ElementId AsElementId() => value as ElementId ?? ElementId.InvalidElementId;
        /// <summary>
        /// Values other than element ids come back as raw ToString text, for example "3.5", with no
        /// unit formatting. Revit formats the value using the document's units.
        /// </summary>
        public string AsValueString() => value is ElementId id ? Element.Document?.GetElement(id)?.Name : value?.ToString();

        public bool Set(double v) { return Assign(v, StorageType.Double); }
        public bool Set(int v) { return Assign(v, StorageType.Integer); }
        public bool Set(string v) { return Assign(v, StorageType.String); }
        public bool Set(ElementId v) { return Assign(v, StorageType.ElementId); }

        internal void Load(object v, StorageType type) { value = v; StorageType = type; }

        private bool Assign(object v, StorageType type)
        {
            if (IsReadOnly)
            {
                return false;
            }
            Element.Document?.EnsureTransaction();
            value = v;
            if (StorageType == StorageType.None)
            {
                StorageType = type;
            }
            Element.Document?.MarkModified(Element.Id);
            return true;
        }
    }

    public partial class Category
    {
        internal Category(BuiltInCategory builtIn, string name) { Id = new ElementId(builtIn); Name = name; }
        public ElementId Id { get; }
        public string Name { get; }
        /// <summary>
        /// The doc argument is ignored. Categories come from one static table shared by every
        /// document, while Revit looks the category up in the given document.
        /// </summary>
        public static Category GetCategory(Document doc, BuiltInCategory builtIn) => Categories.Get(builtIn);
    }

    internal static partial class Categories
    {
        private static readonly Dictionary<BuiltInCategory, Category> all = new Dictionary<BuiltInCategory, Category>();

        public static Category Get(BuiltInCategory builtIn)
        {
            if (builtIn == BuiltInCategory.INVALID)
            {
                return null;
            }
            if (!all.TryGetValue(builtIn, out var c))
            {
                // The name comes from the enum name with "OST_" removed, so OST_GenericModel gives
                // "GenericModel". Revit gives the display name, "Generic Models".
                c = new Category(builtIn, builtIn.ToString().Replace("OST_", ""));
                all.Add(builtIn, c);
            }
            return c;
        }
    }

    public abstract partial class Location { }

    public partial class LocationCurve : Location
    {
        internal LocationCurve(Element owner, Curve curve) { this.owner = owner; this.curve = curve; }
        private readonly Element owner;
        private Curve curve;
        public Curve Curve
        {
            get => curve;
            set { owner.Document?.EnsureTransaction(); curve = value; owner.Document?.MarkModified(owner.Id); }
        }
    }

    public partial class LocationPoint : Location
    {
        internal LocationPoint(Element owner, XYZ point) { this.owner = owner; this.point = point; }
        private readonly Element owner;
        private XYZ point;
        public XYZ Point
        {
            get => point;
            set { owner.Document?.EnsureTransaction(); point = value; owner.Document?.MarkModified(owner.Id); }
        }
        public double Rotation { get; set; }
    }

    public partial class Element
    {
        private readonly List<Parameter> parameters = new List<Parameter>();
        private string name;

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public virtual string Name
        {
            get => name ?? "";
            set { Document?.EnsureTransaction(); name = value; Document?.MarkModified(Id); }
        }
        public Category Category { get; internal set; }
        public Location Location { get; internal set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public bool IsValidObject => Document != null && Document.GetElement(Id) == this;
        /// <summary>
        /// A made-up string built from the integer id. Revit's UniqueId is a GUID-based string that
        /// stays stable.
        /// </summary>
        public string UniqueId => "stand-in-" + Id.IntegerValue;

        internal ElementId TypeIdValue { get; set; } = ElementId.InvalidElementId;
        public ElementId GetTypeId() => TypeIdValue;

        internal void SetNameSilently(string value) { name = value; }

        public Parameter get_Parameter(BuiltInParameter builtIn)
        {
            var p = parameters.FirstOrDefault(x => x.BuiltInParameter == builtIn && builtIn != BuiltInParameter.INVALID);
            if (p == null && Has(builtIn))
            {
                p = new Parameter(this, builtIn.ToString(), builtIn, StorageType.None);
                parameters.Add(p);
            }
            if (builtIn == BuiltInParameter.ELEM_TYPE_PARAM)
            {
                // Revit answers the element's type here.
                p.Load(TypeIdValue, StorageType.ElementId);
            }
            return p;
        }

        public Parameter LookupParameter(string parameterName)
        {
            return parameters.FirstOrDefault(x => x.Definition.Name == parameterName);
        }

        public IList<Parameter> GetParameters(string parameterName)
        {
            return parameters.Where(x => x.Definition.Name == parameterName).ToList();
        }

        /// <summary>
        /// Only parameters that hold a value are listed here. Revit's Parameters also includes
        /// parameters that have no value.
        /// </summary>
        public ParameterSet Parameters => new ParameterSet(parameters.Where(p => p.HasValue));

        internal Parameter AddParameter(string parameterName, object value)
        {
            var p = LookupParameter(parameterName);
            if (p == null)
            {
                BuiltInParameter builtIn;
                if (!Enum.TryParse(parameterName, out builtIn))
                {
                    builtIn = BuiltInParameter.INVALID;
                }
                p = new Parameter(this, parameterName, builtIn, StorageType.None);
                parameters.Add(p);
            }
            var type = value is double ? StorageType.Double : value is int ? StorageType.Integer
                : value is ElementId ? StorageType.ElementId : StorageType.String;
            p.Load(value, type);
            return p;
        }

        /// <summary>The box that the stand-in gives an element: from its location and size.</summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            // The view argument is ignored, so every view gets the same box. Revit can give a
            // view-specific box, or null for an element not shown in that view.
            return Boxes.Of(this);
        }
    }

    public partial class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> items;
        internal ParameterSet(IEnumerable<Parameter> items) { this.items = items.ToList(); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<Parameter> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public partial class ElementType : Element
    {
        public string FamilyName { get; internal set; } = "";
    }

    public partial class Level : Element
    {
        public double Elevation { get; internal set; }
        /// <summary>
        /// Always equal to Elevation in this stub. In Revit the two can differ, because
        /// ProjectElevation is measured from the project base point.
        /// </summary>
        public double ProjectElevation => Elevation;
    }

    public partial class Grid : Element
    {
        public Curve Curve { get; internal set; }
    }

    public partial class WallType : ElementType
    {
        public double Width { get; internal set; }
    }

    public partial class Wall : Element
    {
        private WallType wallType;

        public WallType WallType
        {
            get => wallType;
            set { Document?.EnsureTransaction(); wallType = value; TypeIdValue = value.Id; Document?.MarkModified(Id); }
        }

        public double Width => wallType?.Width ?? 0;

        internal void LoadType(WallType type) { wallType = type; }

        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            var wall = new Wall();
            // The first WallType the collector finds is used, or none if the document has none.
            // Revit's Wall.Create gives a new wall the document's default wall type.
            wall.wallType = new FilteredElementCollector(document).OfClass(typeof(WallType)).Cast<WallType>().FirstOrDefault();
            wall.TypeIdValue = wall.wallType?.Id ?? ElementId.InvalidElementId;
            wall.LevelId = levelId;
            wall.StructuralUsage = structural ? Structure.StructuralWallUsage.Bearing : Structure.StructuralWallUsage.NonBearing;
            wall.Category = Categories.Get(BuiltInCategory.OST_Walls);
            wall.Location = new LocationCurve(wall, curve);
            document.AddNew(wall);
            wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Load(ElementId.InvalidElementId, StorageType.ElementId);
            wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Load(0.0, StorageType.Double);
            return wall;
        }
    }

    public enum ViewType
    {
        Undefined, FloorPlan, EngineeringPlan, AreaPlan, CeilingPlan, Elevation, Section, Detail,
        ThreeD, Schedule, DraftingView, DrawingSheet, Legend, Report, ProjectBrowser, SystemBrowser,
        CostReport, LoadsReport, PresureLossReport, PanelSchedule, ColumnSchedule, Walkthrough, Rendering, Internal, DetailSection
    }

    public partial class View : Element
    {
        public ViewType ViewType { get; internal set; }
        public Level GenLevel => Document?.GetElement(LevelId) as Level;
        public int Scale { get; set; } = 100;
        public bool IsTemplate { get; internal set; }
    }

    public partial class ViewPlan : View { }

    public partial class View3D : View { }

    public enum ElementReferenceType { REFERENCE_TYPE_NONE, REFERENCE_TYPE_LINEAR, REFERENCE_TYPE_SURFACE, REFERENCE_TYPE_FOREIGN, REFERENCE_TYPE_INSTANCE, REFERENCE_TYPE_CUT_EDGE, REFERENCE_TYPE_MESH, REFERENCE_TYPE_SUBELEMENT }

    public partial class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
            ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_NONE;
        }

        public ElementId ElementId { get; }
        public ElementId LinkedElementId { get; internal set; } = ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; internal set; }
        public ElementReferenceType ElementReferenceType { get; internal set; }
    }

    public partial class ElementSet : IEnumerable
    {
        private readonly List<Element> items = new List<Element>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        /// <summary>
        /// Returns nothing and quietly skips duplicates. Revit's ElementSet.Insert returns a bool.
        /// </summary>
        public void Insert(Element element) { if (!items.Contains(element)) items.Add(element); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
