using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    /// <summary>
    /// 选择图元: lets the user pick elements in Revit and keeps their ids in DTL.selectElements.
    /// Cancelling the pick throws, as the other handlers do.
    /// </summary>
    public class SelectElements : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            UIDocument uidoc = app.ActiveUIDocument;
            IList<Reference> refs = uidoc.Selection.PickObjects(ObjectType.Element, "选择图元");
            DTL.selectElements = refs.Select(r => r.ElementId).ToList();
            uidoc.Selection.SetElementIds(DTL.selectElements);
        }

        public string GetName()
        {
            return "SelectElements";
        }
    }
}
