// A stand-in for Revit's API, written for this project's callers: link instances, reference arrays, stairs and their parts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A linked model placed in the host; the plain stand-in has no second document loaded, so the link document is null unless set.</summary>
    public partial class RevitLinkInstance : Instance
    {
        internal Document LinkDocument;
        public Document GetLinkDocument() => LinkDocument;
    }

    public partial class Instance : Element
    {
        public Transform GetTransform() => (Location as LocationPoint) is LocationPoint lp ? Transform.CreateTranslation(lp.Point) : Transform.Identity;
        public Transform GetTotalTransform() => GetTransform();
    }

    public partial class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> items = new List<Reference>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(Reference reference) => items.Add(reference);
        public Reference get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>A stair whose runs and landings are elements of the document that name it as their stair.</summary>
    public partial class Stairs : Element
    {
        public ICollection<ElementId> GetStairsRuns() => Document.AllElements.OfType<StairsRun>().Where(r => r.StairsId == Id).Select(r => r.Id).ToList();
        public ICollection<ElementId> GetStairsLandings() => Document.AllElements.OfType<StairsLanding>().Where(r => r.StairsId == Id).Select(r => r.Id).ToList();
    }

    public partial class StairsRun : Element
    {
        internal ElementId StairsId = ElementId.InvalidElementId;
    }

    public partial class StairsLanding : Element
    {
        internal ElementId StairsId = ElementId.InvalidElementId;
    }

    public partial class StairsPath : Element { }
}
