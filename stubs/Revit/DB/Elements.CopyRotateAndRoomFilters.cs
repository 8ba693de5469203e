// A stand-in for Revit's API, written for this project's callers: copying elements between documents, rotating an element, a text note's height, room and room tag filters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class CopyPasteOptions { }

    public static partial class ElementTransformUtils
    {
        /// <summary>Copies the elements (class, name, category, type, parameters and location) into the destination document, moved by the transform.</summary>
        public static ICollection<ElementId> CopyElements(Document sourceDocument, ICollection<ElementId> elementsToCopy, Document destinationDocument, Transform transform, CopyPasteOptions options)
        {
            var ids = new List<ElementId>();
            foreach (var id in elementsToCopy)
            {
                var source = sourceDocument.GetElement(id);
                var copy = (Element)Activator.CreateInstance(source.GetType(), true);
                copy.SetNameSilently(source.Name);
                copy.Category = source.Category;
                copy.TypeIdValue = source.TypeIdValue;
                destinationDocument.AddNew(copy);
                source.CopyParametersTo(copy);
                if (source.Location is LocationCurve lc) copy.Location = new LocationCurve(copy, lc.Curve.CreateTransformed(transform));
                if (source.Location is LocationPoint lp) copy.Location = new LocationPoint(copy, transform.OfPoint(lp.Point));
                ids.Add(copy.Id);
            }
            return ids;
        }

        /// <summary>Turns the element's location about the axis by the angle (radians).</summary>
        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            document.EnsureTransaction();
            document.GetElement(elementToRotate).Location?.Rotate(axis, angle);
            document.MarkModified(elementToRotate);
        }
    }

    public partial class TextNote
    {
        /// <summary>One line of text: a plain 2.5 mm (paper feet).</summary>
        public double Height => 2.5 / 304.8;
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>Passes rooms.</summary>
    public partial class RoomFilter : ElementFilter
    {
        internal override bool Passes(Element element) => element is Room;
    }

    /// <summary>Passes room tags.</summary>
    public partial class RoomTagFilter : ElementFilter
    {
        internal override bool Passes(Element element) => element is RoomTag;
    }
}
