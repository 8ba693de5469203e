// A stand-in for Revit's API, written for this project's callers: picks of elements in linked models.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public partial class Selection
    {
        /// <summary>
        /// A pick in a linked model: the next selected id that names an element of a loaded link (the first link
        /// that has it) and passes the filter, answered as the link instance with the linked element.
        /// </summary>
        private Reference PickLinked(ISelectionFilter filter)
        {
            var links = owner.Document.AllElements.OfType<RevitLinkInstance>().ToList();
            foreach (var id in selected.Where(id => !picked.Contains(id)))
            {
                foreach (var link in links)
                {
                    var element = link.GetLinkDocument()?.GetElement(id);
                    if (element == null)
                    {
                        continue;
                    }
                    var point = PointOn(element);
                    var reference = new Reference(link.Id, point == null ? null : link.GetTotalTransform().OfPoint(point)) { LinkedElementId = id };
                    if (filter == null || filter.AllowReference(reference, reference.GlobalPoint))
                    {
                        picked.Add(id);
                        return reference;
                    }
                }
            }
            throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
        }
    }
}
