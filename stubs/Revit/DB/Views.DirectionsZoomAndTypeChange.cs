// A stand-in for Revit's API, written for this project's callers: type change, box-inside filter, view right/up directions and zoom corners, curve end references.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        public ElementId ChangeTypeId(ElementId typeId)
        {
            Document?.EnsureTransaction();
            TypeIdValue = typeId;
            Document?.MarkModified(Id);
            return Id;
        }
    }

    public partial class BoundingBoxIsInsideFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIsInsideFilter(Outline outline) { this.outline = outline; }
        internal override bool Passes(Element element)
        {
            var box = element.get_BoundingBox(null);
            return box != null
                && box.Min.X >= outline.MinimumPoint.X && box.Min.Y >= outline.MinimumPoint.Y && box.Min.Z >= outline.MinimumPoint.Z
                && box.Max.X <= outline.MaximumPoint.X && box.Max.Y <= outline.MaximumPoint.Y && box.Max.Z <= outline.MaximumPoint.Z;
        }
    }

    public partial class View
    {
        /// <summary>Up on screen: the project's Y for a view looking along Z, else Z.</summary>
        public XYZ UpDirection => System.Math.Abs(ViewDirection.Z) > 0.999 ? XYZ.BasisY : XYZ.BasisZ;
        /// <summary>Right on screen: up × view direction.</summary>
        public XYZ RightDirection => UpDirection.CrossProduct(ViewDirection).Normalize();
    }

    public partial class Reference
    {
        internal Reference(ElementId elementId, XYZ globalPoint)
        {
            ElementId = elementId;
            GlobalPoint = globalPoint;
            ElementReferenceType = ElementReferenceType.REFERENCE_TYPE_NONE;
        }
    }

    public abstract partial class Curve
    {
        /// <summary>A reference to an end point; its GlobalPoint is that point.</summary>
        public Reference GetEndPointReference(int index) => new Reference(Reference?.ElementId ?? ElementId.InvalidElementId, GetEndPoint(index));
    }
}

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    public partial class UIView
    {
        /// <summary>The model corners of the view window (lower left, upper right): 100 ft by 62.5 ft about the origin, as the 1280 by 800 window shows a plan.</summary>
        public IList<XYZ> GetZoomCorners() => new List<XYZ> { new XYZ(-50, -31.25, 0), new XYZ(50, 31.25, 0) };
    }
}

namespace Autodesk.Revit.DB
{
    public partial class ViewSheet : View { }

    public partial class ViewSection : View { }

    public partial class Element
    {
        /// <summary>A built-in parameter by its id (a negative id); an element has no other parameters by id here.</summary>
        public Parameter get_Parameter(ElementId parameterId)
            => parameterId.IntegerValue < 0 ? get_Parameter((BuiltInParameter)parameterId.IntegerValue) : null;
    }

    public partial class View
    {
        public ViewCropRegionShapeManager GetCropRegionShapeManager() => new ViewCropRegionShapeManager(this);
    }

    /// <summary>The crop shape: the rectangle of the view's crop box, in the view's plane at its origin.</summary>
    public partial class ViewCropRegionShapeManager
    {
        private readonly View view;
        internal ViewCropRegionShapeManager(View view) { this.view = view; }

        /// <summary>The annotation crop lies this far outside the crop shape; the stand-in's views keep none.</summary>
        public double TopAnnotationCropOffset => 0.0;

        public IList<CurveLoop> GetCropShape()
        {
            var box = view.CropBox;
            var o = view.Origin;
            var r = view.RightDirection;
            var u = view.UpDirection;
            var p = new[]
            {
                o + r * box.Min.X + u * box.Min.Y, o + r * box.Max.X + u * box.Min.Y,
                o + r * box.Max.X + u * box.Max.Y, o + r * box.Min.X + u * box.Max.Y
            };
            var loop = new CurveLoop();
            for (int i = 0; i < 4; i++) loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            return new List<CurveLoop> { loop };
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    using Autodesk.Revit.DB;

    public partial class Selection
    {
        public IList<Reference> PickObjects(ObjectType type, ISelectionFilter filter) => PickObjects(type, filter, "");
        public Reference PickObject(ObjectType type, ISelectionFilter filter) => PickObject(type, filter, "");
    }
}
