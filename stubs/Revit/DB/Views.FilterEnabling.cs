// A stand-in for Revit's API, written for this project's callers: view filters switched on and off (TelnoTra's view-state clean-up).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        private readonly Dictionary<ElementId, bool> filterEnabled = new Dictionary<ElementId, bool>();

        /// <summary>A filter applied to the view is enabled until switched off.</summary>
        public bool GetIsFilterEnabled(ElementId filterElementId)
        {
            CheckApplied(filterElementId);
            return !filterEnabled.TryGetValue(filterElementId, out bool enabled) || enabled;
        }

        public void SetIsFilterEnabled(ElementId filterElementId, bool enable)
        {
            CheckApplied(filterElementId);
            Document.EnsureTransaction();
            filterEnabled[filterElementId] = enable;
            Document.MarkModified(Id);
        }
    }
}
