/*
 * Counts the Wall elements added in a document change. The external event handler's Execute
 * creates a transaction named like GetName's result and disposes it without starting it.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using View = Autodesk.Revit.DB.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClashDetection
{
    public class CancelDocumentChanged2 : IExternalEventHandler
    {
        public void Execute(UIApplication app)
        {
            Transaction t = new Transaction(app.ActiveUIDocument.Document, "CD Move");

            t.Dispose();

        }
        public static void DocmentChanged(object sender, DocumentChangedEventArgs e)
        {

            ElementClassFilter elementclassfilter3 = new ElementClassFilter(typeof(Wall));


            // The class filter returns only Wall ids, so the is Wall test below passes for each
            // one and countAdd ends equal to added.Count.
            List<ElementId> added = e.GetAddedElementIds(elementclassfilter3).ToList();

            if (added.Count() > 0)
            {
                int countAdd = 0;

                foreach (ElementId id in added)
                {
                    if (e.GetDocument().GetElement(id) is Wall)
                    {

                        countAdd++;
                    
                    }
                }
                
            }

        }

        /// <summary>
        /// Returns the name that Revit reports for this external event handler, the same string as
        /// the transaction name in Execute.
        /// </summary>
        public string GetName()
        {
            return "CD Move";
        }
    }

}
