/*
 * External event handler behind the review window. Its DocumentChanged handler, subscribed in the
 * constructor, records in the shared Data the first added or modified view-owned element whose
 * category passes execute.IsInValid and whose id is in execute.State.eleSet. FormManage's timer
 * then raises the external event, and Execute runs in Revit's API context to number that element's
 * NO parameter as C-n and place a text note in the active view. Deleting that note clears the
 * state and cancels execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

namespace ManageElementExplain
{
    public class CancellEvent : IExternalEventHandler
    {
        /// <summary>
        /// The subscription lasts for the life of the handler. Execute detaches it only around its
        /// own transaction.
        /// </summary>
        public CancellEvent(Data _data)
        {
            this.data = _data;
            this.data.uiApp.Application.DocumentChanged += this.Application_DocumentChanged;
        }

        public void Execute(UIApplication app)
        {
            // Nothing happens when monitoring is off or no element is pending. An element that no
            // longer exists clears the pending id, so the timer stops raising the event.
            if (!this.data.Monitor || this.data.LocationElementId == null)
            {
                return;
            }
            Document document = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.Element element = document.GetElement(this.data.LocationElementId);
            if (element == null)
            {
                this.data.LocationElementId = null;
                return;
            }
            // Unsubscribing first keeps this transaction's own parameter change and note creation
            // from re-entering the handler. The finally block restores the subscription even if
            // the transaction fails.
            this.data.uiApp.Application.DocumentChanged -= this.Application_DocumentChanged;
            try
            {
                using (Transaction transaction = new Transaction(document, "Creat Text!"))
                {
                    transaction.Start();
                    // If NO exists and is writable, a value starting with C- (any case) yields the
                    // following number plus one, so "c-4" becomes "C-5". A value that does not
                    // parse, or lacks the prefix, yields "C-1". If NO is missing or read-only, num
                    // stays 1 and nothing is written.
                    Parameter parameter2 = element.LookupParameter("NO");
                    int num = 1;
                    string text = "C-1";
                    if (parameter2 != null && !parameter2.IsReadOnly)
                    {
                        string valueString2 = parameter2.AsString() ?? string.Empty;
                        if (valueString2.ToUpper().StartsWith("C-"))
                        {
                            try
                            {
                                num = Convert.ToInt32(valueString2.ToUpper().Replace("C-", "")) + 1;
                            }
                            catch (Exception)
                            {
                                num = 1;
                            }
                        }
                        text = string.Format("C-{0}", num);
                        parameter2.Set(text);
                    }
                    // An empty or null ChangeMessage falls back to "Replace Info".
                    string message = string.IsNullOrEmpty(this.data.ChangeMessage) ? "Replace Info" : this.data.ChangeMessage;
                    ElementId textTypeId = document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);
                    TextNote textNote;
                    // For messages containing this phrase, each run of 24 spaces becomes a line
                    // break, and notes are spaced 0.5 apart in X instead of 0.268. For example,
                    // num 3 gives X = 1.5 rather than 0.804, with Y fixed at -1.
                    if (message.Contains("重做门窗的替换信息"))
                    {
                        string text2 = message.Replace("                        ", "\r\n");
                        textNote = TextNote.Create(document, document.ActiveView.Id, new XYZ(num * 0.5, -1.0, 0.0), text2, textTypeId);
                    }
                    else
                    {
                        textNote = TextNote.Create(document, document.ActiveView.Id, new XYZ(num * 0.268, -1.0, 0.0), message, textTypeId);
                    }
                    // Storing the note id lets the DocumentChanged handler notice when this note
                    // is deleted.
                    this.data.ChangeElementId = textNote.Id;
                    transaction.Commit();
                }
                // The pending id is cleared only after a successful commit. After an exception it
                // stays set, and the next timer tick raises the event again.
                this.data.LocationElementId = null;
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Revit", ex.Message + "\r\n" + ex.StackTrace);
            }
            finally
            {
                this.data.uiApp.Application.DocumentChanged += this.Application_DocumentChanged;
            }
        }

        private void Application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            try
            {
                // With monitoring off or no active execute state, any pending element and view are
                // dropped.
                if (!this.data.Monitor || this.data.execute == null || this.data.execute.State == null)
                {
                    this.data.LocationElementId = null;
                    this.data.SelectView = null;
                    return;
                }
                Document document = e.GetDocument();
                ICollection<ElementId> addedElementIds = e.GetAddedElementIds();
                ICollection<ElementId> modifiedElementIds = e.GetModifiedElementIds();
                ICollection<ElementId> deletedElementIds = e.GetDeletedElementIds();
                // Added ids come before modified ones, and the first element that qualifies wins.
                foreach (ElementId elementId in addedElementIds.Concat(modifiedElementIds))
                {
                    Autodesk.Revit.DB.Element element = document.GetElement(elementId);
                    if (element == null || !this.data.execute.IsInValid(element.Category))
                    {
                        continue;
                    }
                    // Only view-owned elements qualify: a model element's OwnerViewId resolves to
                    // no View and is skipped.
                    Autodesk.Revit.DB.View view = document.GetElement(element.OwnerViewId) as Autodesk.Revit.DB.View;
                    if (view == null || !this.data.execute.State.eleSet.Contains(elementId))
                    {
                        continue;
                    }
                    this.data.LocationElementId = elementId;
                    this.data.SelectView = view;
                    break;
                }
                // If the note that Execute created is deleted, the handler clears both ids and
                // cancels the current execute run.
                if (this.data.ChangeElementId != null && deletedElementIds.Contains(this.data.ChangeElementId))
                {
                    this.data.ChangeElementId = null;
                    this.data.LocationElementId = null;
                    this.data.execute.Cancel();
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Revit", ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        public string GetName()
        {
            return "CancellEvent";
        }

        private Data data;
    }
}
