// A stand-in for Revit's API, written for this project's callers: picks answered from the selection that the host sets.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement, Subelement }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public partial class Selection
    {
        private readonly UIDocument owner;
        /// <summary>The selection belongs to the document, as in Revit: every UIDocument of it sees the same one.</summary>
        private sealed class State
        {
            public List<ElementId> Selected = new List<ElementId>();
            public readonly List<ElementId> Picked = new List<ElementId>();
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, State> states = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, State>();
        private State state => states.GetOrCreateValue(owner.Document);
        private List<ElementId> selected => state.Selected;
        private List<ElementId> picked => state.Picked;
        private static readonly Queue<XYZ> points = new Queue<XYZ>();

        internal Selection(UIDocument owner) { this.owner = owner; }

        public ICollection<ElementId> GetElementIds() => selected.ToList();

        public void SetElementIds(ICollection<ElementId> ids)
        {
            state.Selected = ids.ToList();
            picked.Clear();
        }

        /// <summary>Queues a point for the next PickPoint; the host fills it.</summary>
        public static void QueuePoint(XYZ point) => points.Enqueue(point);

        private IEnumerable<Element> Candidates(ISelectionFilter filter)
        {
            var doc = owner.Document;
            return selected.Where(id => !picked.Contains(id)).Select(doc.GetElement)
                .Where(e => e != null && (filter == null || filter.AllowElement(e)));
        }

        /// <summary>
        /// No user is asked, as Revit would ask one: the answer is the first selected element that
        /// is not picked yet and passes the filter, and with none left the stub throws
        /// OperationCanceledException, as Revit does on Esc.
        /// </summary>
        public Reference PickObject(ObjectType type, ISelectionFilter filter, string prompt)
        {
            if (type == ObjectType.LinkedElement) return PickLinked(filter);
            var e = Candidates(filter).FirstOrDefault();
            if (e == null)
            {
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            }
            picked.Add(e.Id);
            return new Reference(e) { GlobalPoint = type == ObjectType.PointOnElement && points.Count > 0 ? points.Dequeue() : PointOn(e) };
        }

        public Reference PickObject(ObjectType type, string prompt) => PickObject(type, null, prompt);
        public Reference PickObject(ObjectType type) => PickObject(type, null, "");

        public IList<Reference> PickObjects(ObjectType type, ISelectionFilter filter, string prompt)
        {
            var found = Candidates(filter).ToList();
            if (found.Count == 0)
            {
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            }
            picked.AddRange(found.Select(e => e.Id));
            return found.Select(e => new Reference(e) { GlobalPoint = PointOn(e) }).ToList();
        }

        public IList<Reference> PickObjects(ObjectType type, string prompt) => PickObjects(type, null, prompt);
        public IList<Reference> PickObjects(ObjectType type) => PickObjects(type, null, "");

        public IList<Element> PickElementsByRectangle(ISelectionFilter filter, string prompt)
        {
            var found = Candidates(filter).ToList();
            if (found.Count == 0)
            {
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            }
            picked.AddRange(found.Select(e => e.Id));
            return found;
        }

        /// <summary>Where the pick lands on an element: the middle of its location.</summary>
        private static XYZ PointOn(Element e)
        {
            return e.Location is LocationCurve lc ? lc.Curve.Evaluate(0.5, true) : (e.Location as LocationPoint)?.Point;
        }

        /// <summary>
        /// Takes the next point the host queued, from a queue shared by every document, instead of
        /// asking the user.
        /// </summary>
        public XYZ PickPoint(string prompt)
        {
            if (points.Count == 0)
            {
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            }
            return points.Dequeue();
        }

        public XYZ PickPoint() => PickPoint("");
    }
}
