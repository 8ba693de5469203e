/*
 * Revit external event handler that carries the view set in ActiveView.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MiviRel
{
    public partial class DeleteViewEvent : IExternalEventHandler
    {
        public View ActiveView;
    }
}
