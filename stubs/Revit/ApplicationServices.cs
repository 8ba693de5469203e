// A stand-in for Revit's API, written for this project's callers: the application, its events and model files.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType { Unknown = -1, English_USA = 0, German, Spanish, French, Italian, Dutch, Chinese_Simplified, Chinese_Traditional, Japanese, Korean, Russian, Czech, Polish, Hungarian, Brazilian_Portuguese }

    public partial class ControlledApplication
    {
        /// <summary>2019: the one version that every check of the add-in accepts (the family library supports 2019 only, the ribbon knows 2019 to 2024).</summary>
        public string VersionNumber { get; set; } = "2019";
        public string VersionName => "Autodesk Revit " + VersionNumber;
        public LanguageType Language { get; set; } = LanguageType.Chinese_Simplified;

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;

        internal void RaiseDocumentChanged(DocumentChangedEventArgs e) => DocumentChanged?.Invoke(this, e);
        internal void RaiseDocumentOpened(Document d) => DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(d));
        internal void RaiseDocumentClosing(Document d) => DocumentClosing?.Invoke(this, new DocumentClosingEventArgs(d));
        internal void RaiseDocumentClosed() => DocumentClosed?.Invoke(this, new DocumentClosedEventArgs());
        public void RaiseApplicationInitialized() => ApplicationInitialized?.Invoke(this, new ApplicationInitializedEventArgs());
    }

    /// <summary>One object plays both parts: the controlled application at start-up and the application afterwards.</summary>
    public partial class Application : ControlledApplication
    {
        public string Username { get; set; } = Environment.UserName;

        /// <summary>Opens a plain JSON model (README.md shows its form).</summary>
        public Document OpenDocumentFile(string path)
        {
            var document = ModelFile.Read(this, path);
            RaiseDocumentOpened(document);
            return document;
        }

        public bool CloseDocument(Document document)
        {
            RaiseDocumentClosing(document);
            RaiseDocumentClosed();
            return true;
        }

        internal new void RaiseDocumentChanged(DocumentChangedEventArgs e) => base.RaiseDocumentChanged(e);
    }
}

namespace Autodesk.Revit.DB.Events
{
    public partial class ApplicationInitializedEventArgs : EventArgs { }
}
