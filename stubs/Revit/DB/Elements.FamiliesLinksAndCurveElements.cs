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
        public bool PassesFilter(Element element) => Passes(element);
        public bool PassesFilter(Document document, ElementId id) => PassesFilter(document.GetElement(id));
    }

    public partial class Family : Element
    {
        internal List<ElementId> SymbolIds { get; } = new List<ElementId>();
        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(SymbolIds);
        public Category FamilyCategory { get; internal set; }
    }

    public partial class FamilySymbol : ElementType
    {
        public Family Family => Document?.GetElement(FamilyId) as Family;
        internal ElementId FamilyId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The stand-in has no previews to render: a blank image of the asked size.</summary>
        public Bitmap GetPreviewImage(Size size) => new Bitmap(size.Width, size.Height);
    }

    public partial class Document
    {
        /// <summary>Loads a family file: the family is named from the file and gets one type of that name, which takes the category and parameters of a placeholder file (ReadFamilyFile).</summary>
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
            ReadFamilyFile(filename, family, symbol);
            symbol.FamilyId = family.Id;
            family.SymbolIds.Add(symbol.Id);
            return true;
        }

        public bool LoadFamily(string filename) => LoadFamily(filename, out _);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        /// <summary>
        /// A fixed value in this stub. Revit reports the product that is actually running.
        /// </summary>
        public Autodesk.Revit.DB.ProductType Product => Autodesk.Revit.DB.ProductType.Revit;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class SpatialElement : Element { }
}

namespace Autodesk.Revit.DB
{
    public partial class CurveElement : Element
    {
        public Curve GeometryCurve { get; internal set; }
        public SketchPlane SketchPlane { get; internal set; }
    }

    public partial class ModelCurveArray : System.Collections.IEnumerable
    {
        private readonly List<ModelCurve> items = new List<ModelCurve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(ModelCurve curve) => items.Add(curve);
        public ModelCurve get_Item(int index) => items[index];
        public System.Collections.IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class FamilyInstance
    {
        public FamilySymbol Symbol => Document?.GetElement(GetTypeId()) as FamilySymbol;
        public Element Host { get; internal set; }
        /// <summary>
        /// Only the location point is used here, as a translation. Rotation and mirroring are left
        /// out, so HandOrientation is always the X axis and FacingOrientation the Y axis. In Revit
        /// the transform carries the instance's rotation and flips, so both orientations turn with
        /// the instance.
        /// </summary>
        public Transform GetTransform() => Location is LocationPoint lp ? Transform.CreateTranslation(lp.Point) : Transform.Identity;
        public XYZ HandOrientation => GetTransform().BasisX;
        public XYZ FacingOrientation => GetTransform().BasisY;
    }

    public partial class GridType : ElementType { }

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
