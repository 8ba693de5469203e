// A stand-in for Revit's API, written for this project's callers: the UI application, commands, dialogs and events.
using System;
using System.Collections.Generic;
using System.Linq;
using View = Autodesk.Revit.DB.View;
using WinFormsApplication = System.Windows.Forms.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public partial class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
        public View View => Application.ActiveUIDocument?.Document.ActiveView;
    }

    public partial class UIApplication
    {
        public UIApplication(RevitApplication application) { Application = application; }

        public RevitApplication Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
        /// <summary>Revit's main window: a hidden window of this thread, which the add-in's forms can take as their owner.</summary>
        public IntPtr MainWindowHandle => (mainWindow ?? (mainWindow = new System.Windows.Forms.Form { ShowInTaskbar = false })).Handle;
        [ThreadStatic] private static System.Windows.Forms.Form mainWindow;

        public event EventHandler<IdlingEventArgs> Idling;
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;

        /// <summary>The host opens a model and makes it the active document.</summary>
        public UIDocument OpenAndActivateDocument(string path)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(path));
            return ActiveUIDocument;
        }

        public void RaiseIdling() => Idling?.Invoke(this, new IdlingEventArgs());

        public DockablePane GetDockablePane(DockablePaneId id) => new DockablePane(id);
        internal void RaiseViewActivated(View previous, View current) => ViewActivated?.Invoke(this, new ViewActivatedEventArgs(previous, current));
    }

    public partial class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(this);
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView
        {
            get => Document.ActiveView;
            set { Document.ActiveView = value; }
        }
        public View ActiveGraphicalView => Document.ActiveView;

        /// <summary>The stand-in shows one view window: the active view.</summary>
        public IList<UIView> GetOpenUIViews() => Document.ActiveView == null ? new List<UIView>() : new List<UIView> { new UIView(Document.ActiveView) };

        /// <summary>
        /// Revit redraws the active view here; this stub does nothing.
        /// </summary>
        public void RefreshActiveView() { }
        /// <summary>
        /// Revit zooms to and selects the given elements; this stub ignores them and does nothing.
        /// </summary>
        public void ShowElements(ICollection<ElementId> ids) { }
    }

    public partial class UIView
    {
        internal UIView(View view) { ViewId = view.Id; }
        public ElementId ViewId { get; }

        /// <summary>The view window's place on the screen; the stand-in's window is 1280 x 800 at the screen's corner unless a test moves it.</summary>
        public Rectangle GetWindowRectangle() => WindowPlace;
    }

    public partial class DockablePane
    {
        internal DockablePane(DockablePaneId id) { Id = id; }
        public DockablePaneId Id { get; }
        public bool IsShown { get; private set; }
        public void Show() { IsShown = true; }
        public void Hide() { IsShown = false; }
    }

    public partial class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler handler;
        private bool pending;

        private ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        /// <summary>The UI application that handlers receive; the host sets it.</summary>
        public static UIApplication Host { get; set; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        /// <summary>Runs the handler on the next idle moment of the WinForms loop, or at once when no loop runs.</summary>
        public ExternalEventRequest Raise()
        {
            if (pending)
            {
                return ExternalEventRequest.Pending;
            }
            if (!WinFormsApplication.MessageLoop)
            {
                handler.Execute(Host);
                return ExternalEventRequest.Accepted;
            }
            pending = true;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                WinFormsApplication.Idle -= idle;
                pending = false;
                handler.Execute(Host);
            };
            WinFormsApplication.Idle += idle;
            return ExternalEventRequest.Accepted;
        }

        public bool IsPending => pending;
        /// <summary>
        /// Revit releases the event here; this stub does nothing, and a handler already waiting on
        /// Idle still runs.
        /// </summary>
        public void Dispose() { }
    }

    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    /// <summary>Writes title and text to standard output and answers with its default button (the first when none is set).</summary>
    public partial class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            return Show(title, mainInstruction, TaskDialogCommonButtons.Close);
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            return Show(title, mainInstruction, buttons, TaskDialogResult.None);
        }

        private static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons, TaskDialogResult defaultButton)
        {
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            if (answers.Count > 0) return answers.Dequeue();
            if (defaultButton != TaskDialogResult.None) return defaultButton;
            foreach (TaskDialogCommonButtons b in new[] { TaskDialogCommonButtons.Ok, TaskDialogCommonButtons.Yes, TaskDialogCommonButtons.No, TaskDialogCommonButtons.Cancel, TaskDialogCommonButtons.Retry, TaskDialogCommonButtons.Close })
            {
                if (buttons.HasFlag(b))
                {
                    return (TaskDialogResult)Enum.Parse(typeof(TaskDialogResult), b.ToString());
                }
            }
            return TaskDialogResult.Close;
        }

        public TaskDialogResult Show()
        {
            return Show(Title, MainInstruction + (string.IsNullOrEmpty(MainContent) ? "" : " " + MainContent),
                CommonButtons == TaskDialogCommonButtons.None ? TaskDialogCommonButtons.Close : CommonButtons, DefaultButton);
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public partial class IdlingEventArgs : EventArgs
    {
        public bool IsPendingEventArgs { get; }
        /// <summary>
        /// Revit raises the next Idling event without waiting for user activity; this stub ignores
        /// the request.
        /// </summary>
        public void SetRaiseWithoutDelay() { }
    }

    public partial class ViewActivatedEventArgs : EventArgs
    {
        internal ViewActivatedEventArgs(View previous, View current) { PreviousActiveView = previous; CurrentActiveView = current; }
        public View PreviousActiveView { get; }
        public View CurrentActiveView { get; }
        public Document Document => CurrentActiveView?.Document;
    }

    public partial class TextBoxEnterPressedEventArgs : EventArgs { }

    public partial class ComboBoxCurrentChangedEventArgs : EventArgs { }
}
