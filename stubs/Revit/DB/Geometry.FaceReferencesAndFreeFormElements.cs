// A stand-in for Revit's API, written for this project's callers: face references and their stable strings, link references, face derivatives, a new empty project, free-form elements.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum UnitSystem { Imperial, Metric }

    public abstract partial class Face
    {
        /// <summary>The reference to this face; set for faces of element geometry that carry one.</summary>
        public Reference Reference { get; internal set; }
    }

    public partial class PlanarFace
    {
        /// <summary>The frame at the point: origin on the face, the face's X and Y vectors and its normal.</summary>
        public Transform ComputeDerivatives(UV point)
        {
            return new Transform { Origin = Origin + XVector * point.U + YVector * point.V, BasisX = XVector, BasisY = YVector, BasisZ = FaceNormal };
        }
    }

    /// <summary>
    /// The stand-in's stable string of a reference has five fields: element unique id : element id :
    /// "RVTLINK" or "-" : linked element id : kind.
    /// </summary>
    public partial class Reference
    {
        public string ConvertToStableRepresentation(Document document)
        {
            var element = document.GetElement(ElementId);
            if (element == null)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The reference does not belong to the document.");
            }
            var linked = LinkedElementId != ElementId.InvalidElementId;
            return element.UniqueId + ":" + ElementId.IntegerValue + ":" + (linked ? "RVTLINK" : "-") + ":" + LinkedElementId.IntegerValue + ":" + ElementReferenceType;
        }

        /// <summary>Reads the stand-in's five-field string; also "linked unique id : link instance unique id : ..." for an element of a link.</summary>
        public static Reference ParseFromStableRepresentation(Document document, string representation)
        {
            var fields = representation.Split(':');
            var element = document.GetElement(fields[0]);
            if (element != null)
            {
                var reference = new Reference(element.Id, null);
                if (fields.Length > 3 && fields[2] == "RVTLINK") reference.LinkedElementId = new ElementId(int.Parse(fields[3]));
                if (Enum.TryParse(fields.Last(), out ElementReferenceType kind) || Enum.TryParse("REFERENCE_TYPE_" + fields.Last(), out kind)) reference.ElementReferenceType = kind;
                return reference;
            }
            if (fields.Length > 1 && document.GetElement(fields[1]) is RevitLinkInstance link && link.GetLinkDocument()?.GetElement(fields[0]) is Element linkedElement)
            {
                var reference = new Reference(link.Id, null) { LinkedElementId = linkedElement.Id };
                if (Enum.TryParse(fields.Last(), out ElementReferenceType kind)) reference.ElementReferenceType = kind;
                return reference;
            }
            // A reference into an instance's geometry: prefixes before a '\\' or '/', then the element's own stable string.
            var named = representation.Split(':', '\\', '/').Select(f => document.GetElement(f)).FirstOrDefault(x => x != null);
            if (named != null)
            {
                var reference = new Reference(named.Id, null);
                if (Enum.TryParse(fields.Last(), out ElementReferenceType kind) || Enum.TryParse("REFERENCE_TYPE_" + fields.Last(), out kind)) reference.ElementReferenceType = kind;
                return reference;
            }
            throw new Autodesk.Revit.Exceptions.ArgumentException("The string is not a valid stable representation of a reference.");
        }

        /// <summary>This reference, of an element inside the link, as seen from the host: the link instance with the linked element.</summary>
        public Reference CreateLinkReference(RevitLinkInstance linkInstance)
        {
            return new Reference(linkInstance.Id, GlobalPoint) { LinkedElementId = ElementId, ElementReferenceType = ElementReferenceType };
        }
    }

    public partial class Document : IDisposable
    {
        /// <summary>Nothing to release in memory.</summary>
        public void Dispose() { }
    }

    /// <summary>An element made from a solid, in a family document only; it keeps the solid's box as its geometry.</summary>
    public partial class FreeFormElement : Element
    {
        public static FreeFormElement Create(Document document, Solid solid)
        {
            if (!document.IsFamilyDocument)
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("The document is not a family document.");
            }
            var element = new FreeFormElement { Category = Categories.Get(BuiltInCategory.OST_GenericModel) };
            document.AddNew(element);
            return element;
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        /// <summary>A new, empty, unsaved project.</summary>
        public Document NewProjectDocument(UnitSystem unitSystem) => new Document(this, null) { Title = "Project" };
    }
}
