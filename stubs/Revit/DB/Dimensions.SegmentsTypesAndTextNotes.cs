// A stand-in for Revit's API, written for this project's callers: dimensions, spot dimensions, their types and segments, text notes and detail curves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementType
    {
        /// <summary>Copies the type under a new name; the name must be free among types of the same class.</summary>
        public virtual ElementType Duplicate(string name)
        {
            if (Document.AllElements.OfType<ElementType>().Any(t => t.GetType() == GetType() && t.Name == name))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name \"" + name + "\" is already in use.");
            }
            var copy = (ElementType)Activator.CreateInstance(GetType(), true);
            copy.SetNameSilently(name);
            copy.FamilyName = FamilyName;
            copy.Category = Category;
            Document.AddNew(copy);
            CopyParametersTo(copy);
            return copy;
        }
    }

    public partial class DimensionType : ElementType { }

    public partial class SpotDimensionType : DimensionType { }

    /// <summary>
    /// A linear dimension: its line (Location), the references it measures between, and the values
    /// along the line between the referenced elements' points. A dimension of two references has no
    /// segments; one of more has one segment per gap.
    /// </summary>
    public partial class Dimension : Element
    {
        private ReferenceArray references = new ReferenceArray();

        public Curve Curve => (Location as LocationCurve)?.Curve;
        public ReferenceArray References => references;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        /// <summary>
        /// This stub takes the length as the spread of the reference positions along the line, so
        /// positions 2 and 5 give 3. Revit measures the referenced geometry itself.
        /// </summary>
        public double? Value => Segments.Size == 0 && Positions().Count >= 2 ? Positions().Last() - Positions().First() : null;
        public string ValueString => Value.HasValue ? DimensionSegment.Format(Value.Value) : Segments.Size == 0 ? "" : null;
        public XYZ Origin
        {
            get
            {
                var p = Positions();
                return p.Count == 0 || !(Curve is Line line) ? null : line.Origin + line.Direction * ((p.First() + p.Last()) / 2);
            }
        }

        public DimensionSegmentArray Segments
        {
            get
            {
                var p = Positions();
                var segments = new DimensionSegmentArray();
                if (p.Count > 2 && Curve is Line line)
                {
                    for (var i = 1; i < p.Count; i++)
                    {
                        segments.Add(new DimensionSegment(p[i] - p[i - 1], line.Origin + line.Direction * ((p[i] + p[i - 1]) / 2)));
                    }
                }
                return segments;
            }
        }

        internal void LoadReferences(ReferenceArray value) { references = value; }

        /// <summary>Where each referenced element lies along the line: its point, or its curve's middle.</summary>
        private List<double> Positions()
        {
            var result = new List<double>();
            if (!(Curve is Line line)) return result;
            foreach (Reference r in references)
            {
                var e = Document?.GetElement(r.ElementId);
                var point = r.GlobalPoint
                    ?? (e?.Location as LocationPoint)?.Point
                    ?? ((e?.Location as LocationCurve)?.Curve ?? (e as Grid)?.Curve)?.Evaluate(0.5, true);
                if (point != null) result.Add((point - line.Origin).DotProduct(line.Direction));
            }
            return result;
        }
    }

    public partial class DimensionSegment
    {
        internal DimensionSegment(double value, XYZ origin) { Value = value; Origin = origin; }
        public double? Value { get; }
        public XYZ Origin { get; }
        /// <summary>
        /// This stub always shows the value as whole millimetres, whatever the project's units: 1
        /// ft gives 304.8, which rounds to "305". Revit formats ValueString by the document's unit
        /// settings.
        /// </summary>
        public string ValueString => Format(Value ?? 0);
        /// <summary>The value as shown in a millimetre project.</summary>
        internal static string Format(double feet) => Math.Round(feet * 304.8).ToString("0");
    }

    public partial class DimensionSegmentArray : IEnumerable
    {
        private readonly List<DimensionSegment> items = new List<DimensionSegment>();
        internal void Add(DimensionSegment segment) => items.Add(segment);
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public DimensionSegment get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class SpotDimension : Dimension
    {
        public SpotDimensionType SpotDimensionType => Document?.GetElement(GetTypeId()) as SpotDimensionType;
    }

    public enum HorizontalTextAlignment { Left = 1, Center = 2, Right = 4 }

    public partial class TextNoteType : ElementType { }

    public partial class TextNoteOptions
    {
        public TextNoteOptions() { }
        public TextNoteOptions(ElementId typeId) { TypeId = typeId; }
        public ElementId TypeId { get; set; }
        public double Rotation { get; set; }
        public HorizontalTextAlignment HorizontalAlignment { get; set; } = HorizontalTextAlignment.Left;
    }

    /// <summary>A text note at a point of a view; its width (paper feet) is a plain 2.5 mm per character.</summary>
    public partial class TextNote : Element
    {
        private XYZ coord;
        private HorizontalTextAlignment alignment;

        public string Text { get; internal set; }
        public XYZ Coord
        {
            get => coord;
            set { Document?.EnsureTransaction(); coord = value; Document?.MarkModified(Id); }
        }
        public XYZ BaseDirection { get; internal set; } = XYZ.BasisX;
        /// <summary>
        /// This stub gives a read-only width worked out from the character count: 10 characters
        /// give 25 mm, about 0.082 ft. In Revit, Width is the note's box width and can be set.
        /// </summary>
        public double Width => (Text ?? "").Length * 2.5 / 304.8;
        public HorizontalTextAlignment HorizontalAlignment
        {
            get => alignment;
            set { Document?.EnsureTransaction(); alignment = value; Document?.MarkModified(Id); }
        }
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;

        public static TextNote Create(Document document, ElementId viewId, XYZ position, string text, TextNoteOptions options)
        {
            var note = new TextNote
            {
                coord = position,
                Text = text,
                alignment = options.HorizontalAlignment,
                OwnerViewId = viewId,
                TypeIdValue = options.TypeId,
                BaseDirection = new XYZ(Math.Cos(options.Rotation), Math.Sin(options.Rotation), 0)
            };
            document.AddNew(note);
            return note;
        }
    }

    public partial class DetailCurve : Element
    {
        public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
    }

    public partial class View
    {
        /// <summary>The crop box: by default the plain box around the origin in the view's frame.</summary>
        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ { Min = new XYZ(-100, -100, -100), Max = new XYZ(100, 100, 100) };
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            var curve = new DetailCurve { OwnerViewId = view.Id, Category = Categories.Get(BuiltInCategory.OST_Lines) };
            curve.Location = new LocationCurve(curve, geometryCurve);
            Owner.AddNew(curve);
            return curve;
        }

        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            var group = new Group();
            Owner.AddNew(group);
            foreach (var id in elementIds)
            {
                Owner.GetElement(id).GroupId = group.Id;
            }
            return group;
        }

        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            var dimension = new Dimension { Category = Categories.Get(BuiltInCategory.OST_Dimensions), OwnerViewId = view.Id };
            dimension.TypeIdValue = Owner.AllElements.FirstOrDefault(e => e.GetType() == typeof(DimensionType))?.Id ?? ElementId.InvalidElementId;
            dimension.Location = new LocationCurve(dimension, line);
            dimension.LoadReferences(references);
            Owner.AddNew(dimension);
            return dimension;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A spot elevation at the origin, of the project's first spot type, showing the point's height.</summary>
        public SpotDimension NewSpotElevation(View view, Reference reference, XYZ origin, XYZ bend, XYZ end, XYZ refPt, bool hasLeader)
        {
            var spot = new SpotDimension { Category = Categories.Get(BuiltInCategory.OST_Dimensions), OwnerViewId = view.Id };
            // This stub ignores bend, end, refPt and hasLeader. Revit uses them to draw the leader
            // and to pick the point whose elevation is shown.
            spot.TypeIdValue = Owner.AllElements.OfType<SpotDimensionType>().FirstOrDefault()?.Id ?? ElementId.InvalidElementId;
            spot.Location = new LocationPoint(spot, origin);
            spot.LoadReferences(new ReferenceArray());
            spot.References.Append(reference);
            Owner.AddNew(spot);
            return spot;
        }
    }
}
