// A stand-in for Revit's API, written for this project's callers: hiding elements in a view.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        private readonly HashSet<ElementId> hiddenIds = new HashSet<ElementId>();

        public void HideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Add(id);
        }

        public void UnhideElements(ICollection<ElementId> elementIdSet)
        {
            foreach (var id in elementIdSet) hiddenIds.Remove(id);
        }
    }
}
