// A stand-in for Revit's API, written for this project's callers: families, links, filters and creation objects that 001_CalreRen's helpers call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ProductType { Unknown, Revit, MEP, Architecture, Structure, LT }

    /// <summary>A filter over elements; the stand-in's filters test one element at a time.</summary>
    public abstract partial class ElementFilter
    {
        public abstract bool PassesFilter(Element element);
        public bool PassesFilter(Document document, ElementId id) => PassesFilter(document.GetElement(id));
    }

    public partial class FilteredElementCollector
    {
        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            items = items.Where(filter.PassesFilter);
            return this;
        }
    }

    public partial class Family : Element
    {
        internal List<ElementId> SymbolIds { get; } = new List<ElementId>();
        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(SymbolIds);
        public Category FamilyCategory { get; internal set; }
    }

    public partial class FamilySymbol : ElementType
    {
        public Family Family => Document?.GetElement(FamilyId4) as Family;
        internal ElementId FamilyId4 { get; set; } = ElementId.InvalidElementId;

        /// <summary>The stand-in has no previews to render: a blank image of the asked size.</summary>
        public Bitmap GetPreviewImage(Size size) => new Bitmap(size.Width, size.Height);
    }

    public partial class DimensionType : ElementType { }

    public partial class Instance : Element
    {
        public Transform GetTotalTransform() => Transform4 ?? Transform.Identity;
        public Transform GetTransform() => Transform4 ?? Transform.Identity;
        internal Transform Transform4 { get; set; }
    }

    public partial class RevitLinkInstance : Instance
    {
        internal Document LinkDocument4 { get; set; }
        public Document GetLinkDocument() => LinkDocument4;
    }

    public partial class Document
    {
        private Autodesk.Revit.Creation.Document create4;
        public Autodesk.Revit.Creation.Document Create => create4 ?? (create4 = new Autodesk.Revit.Creation.Document(this));

        /// <summary>Loads a family file: the stand-in reads no .rfa content, so the family is named from the file and gets one type of that name.</summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            var name = Path.GetFileNameWithoutExtension(filename.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(filename) || new FilteredElementCollector(this).OfClass(typeof(Family)).Any(f => f.Name == name))
            {
                return false;
            }
            EnsureTransaction();
            family = new Family();
            family.SetNameSilently(name);
            AddNew(family);
            var symbol = new FamilySymbol { FamilyName = name };
            symbol.SetNameSilently(name);
            AddNew(symbol);
            symbol.FamilyId4 = family.Id;
            family.SymbolIds.Add(symbol.Id);
            return true;
        }

        public bool LoadFamily(string filename) => LoadFamily(filename, out _);
    }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>Named by a using line only.</summary>
    public partial class Schema { }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private Autodesk.Revit.Creation.Application create4;
        public Autodesk.Revit.Creation.Application Create => create4 ?? (create4 = new Autodesk.Revit.Creation.Application());
        public Autodesk.Revit.DB.ProductType Product => Autodesk.Revit.DB.ProductType.Revit;
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application { }

    public partial class Document
    {
        internal Document(Autodesk.Revit.DB.Document document) { Owner4 = document; }
        internal Autodesk.Revit.DB.Document Owner4 { get; }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class SpatialElement : Element { }
}

namespace Autodesk.Revit.DB.Architecture
{
    public partial class Room : SpatialElement { }
}

namespace Autodesk.Revit.DB
{
    public partial class ProjectInfo : Element { }

    public partial class Document
    {
        public ProjectInfo ProjectInformation => new FilteredElementCollector(this).OfClass(typeof(ProjectInfo)).FirstElement() as ProjectInfo;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class SketchPlane : Element
    {
        private Plane plane;
        public Plane GetPlane() => plane;

        public static SketchPlane Create(Document document, Plane plane)
        {
            var s = new SketchPlane { plane = plane };
            document.AddNew(s);
            return s;
        }
    }

    public partial class CurveElement : Element
    {
        public Curve GeometryCurve { get; internal set; }
        public SketchPlane SketchPlane { get; internal set; }
    }

    public partial class ModelCurve : CurveElement { }

    public partial class ModelCurveArray : System.Collections.IEnumerable
    {
        private readonly List<ModelCurve> items = new List<ModelCurve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(ModelCurve curve) => items.Add(curve);
        public ModelCurve get_Item(int index) => items[index];
        public System.Collections.IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class FamilyInstance : Instance
    {
        public FamilySymbol Symbol => Document?.GetElement(GetTypeId()) as FamilySymbol;
        public Element Host { get; internal set; }
        public XYZ HandOrientation => GetTransform().BasisX;
        public XYZ FacingOrientation => GetTransform().BasisY;
    }

    public partial class GridType : ElementType { }

    public partial class ElementType
    {
        /// <summary>A copy of the type under a new name, in the open transaction.</summary>
        public ElementType Duplicate(string name)
        {
            if (new FilteredElementCollector(Document).OfClass(GetType()).Any(e => e.Name == name))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The name is already in use.");
            }
            var copy = (ElementType)Activator.CreateInstance(GetType(), true);
            copy.SetNameSilently(name);
            copy.FamilyName = FamilyName;
            copy.Category = Category;
            Document.AddNew(copy);
            return copy;
        }
    }

    public enum DuplicateTypeAction { UseDestinationTypes, Abort }

    public partial class DuplicateTypeNamesHandlerArgs : EventArgs { }

    public interface IDuplicateTypeNamesHandler
    {
        DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args);
    }

    public partial class BoundarySegment
    {
        private readonly Curve curve;
        internal BoundarySegment(Curve curve, ElementId elementId) { this.curve = curve; ElementId = elementId; }
        public Curve GetCurve() => curve;
        public ElementId ElementId { get; }
        public ElementId LinkElementId { get; internal set; } = ElementId.InvalidElementId;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A model line on the sketch plane, in the open transaction.</summary>
        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane)
        {
            var m = new ModelCurve { GeometryCurve = curve, SketchPlane = sketchPlane };
            m.Category = Categories.Get(BuiltInCategory.OST_Lines);
            Owner4.AddNew(m);
            return m;
        }

        public ModelCurveArray NewModelCurveArray(CurveArray curves, SketchPlane sketchPlane)
        {
            var a = new ModelCurveArray();
            foreach (Curve c in curves) a.Append(NewModelCurve(c, sketchPlane));
            return a;
        }
    }

    public partial class Application
    {
        public Options NewGeometryOptions() => new Options();
    }
}
