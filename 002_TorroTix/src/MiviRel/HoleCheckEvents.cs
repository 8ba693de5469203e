/*
 * Two UI event handlers for the hole check. ShowEleEvent brings a chosen element into view,
 * optionally closing a 3D view's section box round it first. DeleteViewEvent removes the view held
 * in ActiveView.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MiviRel
{
    /// <summary>
    /// 定位显示孔洞/套管: selects the element and shows it; in a 3D view with isSectionbox set, the
    /// section box first closes round the element.
    /// </summary>
    public partial class ShowEleEvent
    {
        public void Execute(UIApplication app)
        {
            UIDocument uidoc = app.ActiveUIDocument;
            Document doc = uidoc.Document;
            // If the id has no element, the call ends without selecting or showing anything.
            Element element = doc.GetElement(new ElementId(elementId));
            if (element == null)
            {
                return;
            }
            // When the stored ActiveView is set, it is used instead of the document's active view.
            View view = ActiveView ?? doc.ActiveView;
            if (isSectionbox && view is View3D view3D)
            {
                BoundingBoxXYZ box = element.get_BoundingBox(null);
                if (box != null)
                {
                    // Setting the section box changes the model, so it needs its own committed
                    // transaction.
                    using (Transaction transaction = new Transaction(doc, "剖面框"))
                    {
                        transaction.Start();
                        view3D.SetSectionBox(box);
                        transaction.Commit();
                    }
                }
            }
            uidoc.Selection.SetElementIds(new List<ElementId> { element.Id });
            uidoc.ShowElements(new List<ElementId> { element.Id });
        }

        public string GetName()
        {
            return "ShowEleEvent";
        }
    }

    /// <summary>
    /// 删除检查用的视图
    /// </summary>
    public partial class DeleteViewEvent
    {
        public void Execute(UIApplication app)
        {
            if (ActiveView == null)
            {
                return;
            }
            Document doc = app.ActiveUIDocument.Document;
            using (Transaction transaction = new Transaction(doc, "删除视图"))
            {
                transaction.Start();
                doc.Delete(ActiveView.Id);
                transaction.Commit();
            }
            // Clearing the field after deletion makes a repeated call return early instead of
            // deleting again.
            ActiveView = null;
        }

        public string GetName()
        {
            return "DeleteViewEvent";
        }
    }
}
