/*
 * Revit external event handler holding an element id, a section-box flag and a view.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MiviRel
{
    public partial class ShowEleEvent : IExternalEventHandler
    {
        public int elementId=-1;
        public bool isSectionbox;
        public View ActiveView;
    }
}
