// A stand-in for Revit's API, written for this project's callers: intersection filters, solid copies, line styles, model curves, ceilings, failure processing, dimension styles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Passes the other elements whose box overlaps the target's box with some volume.</summary>
    public partial class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element target;
        public ElementIntersectsElementFilter(Element element) { target = element; }
        /// <summary>
        /// Revit tests the two elements' actual solid geometry, while this stub passes any element
        /// other than the target whose bounding box overlaps the target's box, so elements that
        /// only share box volume also pass.
        /// </summary>
        internal override bool Passes(Element element) => element != target && Overlap.Boxes(target.get_BoundingBox(null), element.get_BoundingBox(null));
    }

    /// <summary>Passes the elements whose box overlaps the (box) solid with some volume.</summary>
    public partial class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid solid;
        public ElementIntersectsSolidFilter(Solid solid) { this.solid = solid ?? throw new ArgumentNullException(nameof(solid)); }
        /// <summary>
        /// Revit intersects the element's geometry with the solid itself, but this stub only
        /// compares the element's bounding box with the box spanned by the solid's Min and Max.
        /// </summary>
        internal override bool Passes(Element element)
            => Overlap.Boxes(new BoundingBoxXYZ { Min = solid.Min, Max = solid.Max }, element.get_BoundingBox(null));
    }

    internal static partial class Overlap
    {
        public static bool Boxes(BoundingBoxXYZ a, BoundingBoxXYZ b)
            => a != null && b != null
            && a.Min.X < b.Max.X && b.Min.X < a.Max.X && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y && a.Min.Z < b.Max.Z && b.Min.Z < a.Max.Z;
    }

    internal static partial class Categories
    {
        /// <summary>
        /// The stand-in's Revit runs in Chinese (Application.Language), so the categories that the callers
        /// compare by their shown name carry their Chinese names.
        /// </summary>
        static Categories()
        {
            var names = new Dictionary<BuiltInCategory, string>
            {
                [BuiltInCategory.OST_Walls] = "墙",
                [BuiltInCategory.OST_Floors] = "楼板",
                [BuiltInCategory.OST_StructuralFraming] = "结构框架",
                [BuiltInCategory.OST_StructuralColumns] = "结构柱",
                [BuiltInCategory.OST_DuctCurves] = "风管",
                [BuiltInCategory.OST_PipeCurves] = "管道",
                [BuiltInCategory.OST_Conduit] = "导管",
                [BuiltInCategory.OST_CableTray] = "电缆桥架",
            };
            foreach (var pair in names)
            {
                all[pair.Key] = new Category(pair.Key, pair.Value);
            }
        }
    }

    public partial class FilteredElementCollector
    {
        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            var ids = idsToExclude.ToList();
            items = items.Where(e => !ids.Contains(e.Id));
            return this;
        }
    }

    public static partial class SolidUtils
    {
        public static Solid Clone(Solid solid)
        {
            if (solid == null) throw new ArgumentNullException(nameof(solid));
            return new Solid(solid.Min, solid.Max);
        }

        /// <summary>The box holding the solid's transformed corners.</summary>
        public static Solid CreateTransformed(Solid solid, Transform transform)
        {
            // Revit transforms the solid itself, while this stub returns the box spanned by the
            // two transformed corners Min and Max only.
            return Solid.Box(new[] { solid.Min, solid.Max }.Select(transform.OfPoint));
        }
    }

    public partial class GeometryInstance
    {
        public GeometryElement SymbolGeometry => GetSymbolGeometry();
    }

    public partial class Ceiling : Element { }

    public enum GraphicsStyleType { Projection, Cut }

    public partial class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory { get; internal set; }
    }

    public partial class Category
    {
        public Category Parent { get; internal set; }
        public Color LineColor { get; set; } = new Color(0, 0, 0);
        /// <summary>
        /// Revit returns the category's own projection or cut style, but this stub ignores
        /// styleType and builds a new GraphicsStyle on every call.
        /// </summary>
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType styleType) => new GraphicsStyle { GraphicsStyleCategory = this, Category = this };
    }

    /// <summary>The document's settings (doc.Settings).</summary>
    public partial class Settings
    {
        internal Settings(Document document) { Categories = new CategoryNameMap(document); }
        /// <summary>Revit calls this type Categories; the stand-in's own category cache has that name.</summary>
        public CategoryNameMap Categories { get; }
    }

    public partial class CategoryNameMap
    {
        private readonly Document document;
        internal CategoryNameMap(Document document) : this(Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>().Select(Categories.Get).Where(c => c != null)) { this.document = document; }
        public Category get_Item(BuiltInCategory category) => Category.GetCategory(document, category);

        public Category NewSubcategory(Category parentCategory, string name)
        {
            document.EnsureTransaction();
            return new Category(BuiltInCategory.INVALID, name) { Parent = parentCategory };
        }
    }

    public partial class Document
    {
        public Settings Settings => new Settings(this);
    }

    public partial class ModelCurve : Element
    {
        public Element LineStyle { get; set; }
        public SketchPlane SketchPlane { get; internal set; }
    }

    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, SpotElevation, SpotCoordinate, SpotSlope, Diameter }

    public partial class DimensionType
    {
        public DimensionStyleType StyleType { get; internal set; }
    }

    public partial class FailureDefinitionId
    {
        internal FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public partial class FailureMessageAccessor
    {
        /// <summary>
        /// Revit gives the id of each message's failure definition, but this stub returns the same
        /// id for every message.
        /// </summary>
        public FailureDefinitionId GetFailureDefinitionId() => new FailureDefinitionId(Guid.Empty);
    }

    public partial class FailuresAccessor
    {
        internal string TransactionName { get; set; } = "";
        public string GetTransactionName() => TransactionName;
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class FailuresProcessingEventArgs : EventArgs
    {
        private readonly FailuresAccessor accessor;
        internal FailuresProcessingEventArgs(FailuresAccessor accessor) { this.accessor = accessor; }
        public FailuresAccessor GetFailuresAccessor() => accessor;
        public FailureProcessingResult GetProcessingResult() => ProcessingResult;
        public void SetProcessingResult(FailureProcessingResult result) { ProcessingResult = result; }
        internal FailureProcessingResult ProcessingResult { get; private set; } = FailureProcessingResult.Continue;
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A family instance along the curve (a beam or brace) of the symbol's type and category, on the level, made inside a transaction.</summary>
        public Autodesk.Revit.DB.FamilyInstance NewFamilyInstance(Autodesk.Revit.DB.Curve curve, Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Level level, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = new Autodesk.Revit.DB.FamilyInstance { Category = symbol.Category, TypeIdValue = symbol.Id, LevelId = level?.Id ?? Autodesk.Revit.DB.ElementId.InvalidElementId };
            instance.SetNameSilently(symbol.Name);
            Owner.AddNew(instance);
            instance.Location = new Autodesk.Revit.DB.LocationCurve(instance, curve);
            return instance;
        }

        /// <summary>A model line or arc on the sketch plane, made inside a transaction.</summary>
        public Autodesk.Revit.DB.ModelCurve NewModelCurve(Autodesk.Revit.DB.Curve geometryCurve, Autodesk.Revit.DB.SketchPlane sketchPlane)
        {
            // Revit rejects a curve that does not lie in the sketch plane, while this stub stores
            // any curve without that check.
            var curve = new Autodesk.Revit.DB.ModelCurve { SketchPlane = sketchPlane, Category = Autodesk.Revit.DB.Category.GetCategory(Owner, Autodesk.Revit.DB.BuiltInCategory.OST_Lines) };
            Owner.AddNew(curve);
            curve.Location = new Autodesk.Revit.DB.LocationCurve(curve, geometryCurve);
            return curve;
        }
    }
}

namespace Autodesk.Revit.DB.Visual
{
    /// <summary>A rendering asset; the project's callers only import this namespace.</summary>
    public partial class Asset { }
}

namespace Autodesk.Revit.DB.Analysis
{
    /// <summary>Analysis results shown in views; the project's callers only import this namespace.</summary>
    public partial class SpatialFieldManager { }
}
