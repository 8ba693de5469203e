// A stand-in for Revit's API, written for this project's callers: the in-memory model, its collector and transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        private int nextId = 1;
        internal Transaction ActiveTransaction;

        internal Document(Application application, string pathName)
        {
            Application = application;
            PathName = pathName ?? "";
        }

        public Application Application { get; }
        public string PathName { get; }
        public string Title { get; internal set; } = "";
        public bool IsFamilyDocument { get; internal set; }
        public bool IsModifiable => ActiveTransaction != null;
        public bool IsLinked { get; internal set; }
        public View ActiveView { get; internal set; }

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.IntegerValue, out var e) ? e : null;
        public Element GetElement(Reference reference) => GetElement(reference?.ElementId);
        public Element GetElement(string uniqueId) => elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        /// <summary>
        /// Only the element with this id is removed and reported here, unlike Revit, which also
        /// deletes elements that depend on it and returns their ids too.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            EnsureTransaction();
            var deleted = new List<ElementId>();
            if (elements.TryGetValue(id.IntegerValue, out var e))
            {
                elements.Remove(id.IntegerValue);
                ActiveTransaction.Deleted.Add(e);
                deleted.Add(id);
            }
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> ids)
        {
            return ids.ToList().SelectMany(Delete).ToList();
        }

        internal IEnumerable<Element> AllElements => elements.Values;

        /// <summary>Adds an element made inside a transaction.</summary>
        internal void AddNew(Element e)
        {
            EnsureTransaction();
            Add(e, nextId);
            ActiveTransaction.Added.Add(e.Id);
        }

        /// <summary>Adds an element read from a model file, keeping its id.</summary>
        internal void Add(Element e, int id)
        {
            e.Document = this;
            e.Id = new ElementId(id);
            elements[id] = e;
            nextId = Math.Max(nextId, id + 1);
        }

        internal void Restore(Element e) { elements[e.Id.IntegerValue] = e; }
        internal void Remove(ElementId id) { elements.Remove(id.IntegerValue); }

        internal void EnsureTransaction()
        {
            if (ActiveTransaction == null)
            {
                throw new Autodesk.Revit.Exceptions.ModificationOutsideTransactionException(
                    "Attempt to modify the model outside of transaction.");
            }
        }

        internal void MarkModified(ElementId id)
        {
            if (ActiveTransaction != null && !ActiveTransaction.Added.Contains(id) && !ActiveTransaction.Modified.Contains(id))
            {
                ActiveTransaction.Modified.Add(id);
            }
        }
    }

    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> items;

        public FilteredElementCollector(Document document)
        {
            items = document.AllElements.ToList();
        }

        /// <summary>
        /// Only level and kind are checked here, against the view's level, unlike Revit, which
        /// collects the elements actually visible in the view.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            items = document.AllElements.Where(e => !(e is ElementType) && !(e is View) && e.Category != null
                && (view?.GenLevel == null || e.LevelId == view.LevelId || e.LevelId == ElementId.InvalidElementId)).ToList();
        }

        public FilteredElementCollector OfClass(Type type)
        {
            items = items.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            items = items.Where(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            items = items.Where(e => !(e is ElementType));
            return this;
        }

        public FilteredElementCollector WhereElementIsElementType()
        {
            items = items.Where(e => e is ElementType);
            return this;
        }

        public IList<Element> ToElements() => items.ToList();
        public ICollection<ElementId> ToElementIds() => items.Select(e => e.Id).ToList();
        public Element FirstElement() => items.FirstOrDefault();
        /// <summary>
        /// An empty collector gives null here, unlike Revit, which returns
        /// ElementId.InvalidElementId.
        /// </summary>
        public ElementId FirstElementId() => items.FirstOrDefault()?.Id;
        public int GetElementCount() => items.Count();
        public IEnumerator<Element> GetEnumerator() => items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    public partial class Transaction : IDisposable
    {
        private readonly Document document;
        private FailureHandlingOptions options = new FailureHandlingOptions();
        internal readonly List<ElementId> Added = new List<ElementId>();
        internal readonly List<ElementId> Modified = new List<ElementId>();
        internal readonly List<Element> Deleted = new List<Element>();

        public Transaction(Document document) { this.document = document; }
        public Transaction(Document document, string name) { this.document = document; Name = name; }

        public string Name { get; set; }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;

        public TransactionStatus Start()
        {
            if (document.ActiveTransaction != null)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction is already open.");
            }
            document.ActiveTransaction = this;
            Status = TransactionStatus.Started;
            return Status;
        }

        public TransactionStatus Start(string name) { Name = name; return Start(); }

        public FailureHandlingOptions GetFailureHandlingOptions() => options;
        public void SetFailureHandlingOptions(FailureHandlingOptions value) { options = value; }
        public bool HasStarted() => Status == TransactionStatus.Started;
        public bool HasEnded() => Status == TransactionStatus.Committed || Status == TransactionStatus.RolledBack;

        /// <summary>
        /// No failure processing runs on commit, so a preprocessor set through the failure handling
        /// options is never called here, unlike Revit, which calls it when failures arise before
        /// the commit completes.
        /// </summary>
        public TransactionStatus Commit()
        {
            if (Status != TransactionStatus.Started)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            }
            document.ActiveTransaction = null;
            Status = TransactionStatus.Committed;
            document.Application.RaiseDocumentChanged(new DocumentChangedEventArgs(document, Name,
                Added.ToList(), Modified.ToList(), Deleted.Select(e => e.Id).ToList()));
            return Status;
        }

        public TransactionStatus RollBack()
        {
            if (Status == TransactionStatus.Started)
            {
                foreach (var id in Added) document.Remove(id);
                foreach (var e in Deleted) document.Restore(e);
                document.ActiveTransaction = null;
                Status = TransactionStatus.RolledBack;
            }
            return Status;
        }

        public TransactionStatus GetStatus() => Status;

        public void Dispose() { RollBack(); }
    }

    public partial class FailureHandlingOptions
    {
        internal IFailuresPreprocessor Preprocessor;
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { Preprocessor = preprocessor; return this; }
        /// <summary>
        /// This and SetForcedModalHandling ignore their argument here, unlike Revit, where each
        /// changes how failures are handled.
        /// </summary>
        public FailureHandlingOptions SetClearAfterRollback(bool value) => this;
        public FailureHandlingOptions SetForcedModalHandling(bool value) => this;
    }

    public enum FailureProcessingResult { Continue, ProceedWithRollBack, ProceedWithCommit, WaitForUserInput }
    public enum FailureSeverity { None, Warning, Error, DocumentCorruption }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>The stand-in raises no failures, so Revit would not call a preprocessor; this type lets callers compile and run if one is called.</summary>
    public partial class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> messages = new List<FailureMessageAccessor>();
        public IList<FailureMessageAccessor> GetFailureMessages() => messages;
        public FailureSeverity GetSeverity() => messages.Count == 0 ? FailureSeverity.None : messages.Max(m => m.GetSeverity());
        public void DeleteAllWarnings() { messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning); }
        public void DeleteWarning(FailureMessageAccessor message) { messages.Remove(message); }
    }

    public partial class FailureMessageAccessor
    {
        private readonly FailureSeverity severity;
        internal FailureMessageAccessor(FailureSeverity severity) { this.severity = severity; }
        public FailureSeverity GetSeverity() => severity;
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class DocumentChangedEventArgs : EventArgs
    {
        private readonly ICollection<ElementId> added, modified, deleted;
        private readonly string name;

        internal DocumentChangedEventArgs(Document document, string name, ICollection<ElementId> added, ICollection<ElementId> modified, ICollection<ElementId> deleted)
        {
            Document = document; this.name = name; this.added = added; this.modified = modified; this.deleted = deleted;
        }

        public Document Document { get; }
        public Document GetDocument() => Document;
        public ICollection<ElementId> GetAddedElementIds() => added;
        public ICollection<ElementId> GetModifiedElementIds() => modified;
        public ICollection<ElementId> GetDeletedElementIds() => deleted;
        public ICollection<string> GetTransactionNames() => new List<string> { name };
    }

    public partial class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public partial class DocumentClosingEventArgs : EventArgs
    {
        internal DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public partial class DocumentClosedEventArgs : EventArgs
    {
    }
}
