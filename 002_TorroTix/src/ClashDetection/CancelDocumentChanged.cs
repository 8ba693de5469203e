/*
 * Watches document changes for newly added ImportInstance, DirectShape or RevisionCloud elements,
 * records the last such element in formCompare's lists and flags, and queues any added DirectShape
 * for deletion. Revit does not allow model changes inside the DocumentChanged event, so the
 * element id and its document are kept in static fields and an ExternalEvent is raised. Execute
 * then runs later, deletes that element in its own transaction and clears the fields. Only one
 * deletion can be pending: a second DirectShape added before Execute runs replaces the first.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using System.Collections;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    public class CancelDocumentChanged : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            // Uses the stored document when it is still open and valid, and otherwise falls back
            // to the active document.
            Document doc = pendingDocument != null && pendingDocument.IsValidObject ? pendingDocument : app.ActiveUIDocument.Document;
            Transaction t = new Transaction(doc, "RebarElementAdded");
            // The transaction is started only when an id is pending and the element still exists,
            // so an element removed in the meantime is skipped.
            if (pendingDelete != null && doc.GetElement(pendingDelete) != null)
            {
                t.Start();
                doc.Delete(pendingDelete);
                t.Commit();
            }
            // Both fields are cleared even when nothing was deleted, so a later raise never reuses
            // an old id.
            pendingDelete = null;
            pendingDocument = null;
            t.Dispose();

        }
        private static ElementId pendingDelete = null;
        private static Document pendingDocument = null;

        public static void DocmentChanged(object sender, DocumentChangedEventArgs e)
        {
            IList<ElementFilter> filter = new List<ElementFilter>();
            ElementClassFilter elementclassfilter1 = new ElementClassFilter(typeof(ImportInstance));
            ElementClassFilter elementclassfilter2 = new ElementClassFilter(typeof(DirectShape));
            ElementClassFilter elementclassfilter3 = new ElementClassFilter(typeof(RevisionCloud));

            LogicalOrFilter elememntClassOrFilter = new LogicalOrFilter(elementclassfilter1, elementclassfilter2);
            elememntClassOrFilter = new LogicalOrFilter(elememntClassOrFilter, elementclassfilter3);
            // The OR filter limits the added ids to the three watched classes before the loop
            // checks each type again.
            List<ElementId> added = e.GetAddedElementIds(elememntClassOrFilter).ToList();

            if (added.Count() > 0)
            {
                bool isFamilyInstance = false;
                ElementId elementAdded = null;
                // The loop does not stop at a match, so the last match wins: if A and B are both
                // added, elementAdded ends as B.
                foreach (ElementId id in added)
                {
                    if (e.GetDocument().GetElement(id) is ImportInstance || e.GetDocument().GetElement(id) is DirectShape || e.GetDocument().GetElement(id) is RevisionCloud)
                    {
                        isFamilyInstance = true;
                        elementAdded = id;
                        continue;
                    }
                }
                if (isFamilyInstance == true)
                {

                    // The list is cleared only when it holds exactly one entry.
                    if (formCompare.list_2DImport.Count == 1)
                    {
                        formCompare.list_2DImport.Clear();
                    }

                    formCompare.list_ImportShape2D.Add(e.GetDocument().GetElement(elementAdded));

                    // Only a DirectShape is queued for deletion. An ImportInstance or
                    // RevisionCloud stays in the model, and each type is added to the list.
                    if (e.GetDocument().GetElement(elementAdded) is DirectShape)
                    {
                        pendingDelete = elementAdded;
                        pendingDocument = e.GetDocument();
                        ExternalEvent.Create(new CancelDocumentChanged()).Raise();
                    }
                    // is_ElementAdded is set only when the list reaches exactly two entries, while
                    // doCompare is set for every watched addition.
                    if (formCompare.list_ImportShape2D.Count == 2)
                    {
                        formCompare.is_ElementAdded = true;
                    }

                    formCompare.doCompare = true;

                }
            }

        }

        public string GetName()
        {
            return "RebarElementAdded";
        }
    }


}
