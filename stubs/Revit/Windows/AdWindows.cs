// A stand-in for Revit's API, written for this project's callers: the AdWindows ribbon (Autodesk.Windows) that Revit's ribbon is shown on.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    public static partial class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public partial class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();
        public Shortcuts Shortcuts { get; } = new Shortcuts();
    }

    public partial class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        public RibbonPanelCollection Panels { get; } = new RibbonPanelCollection();

        /// <summary>Not public in AdWindows either; read through reflection.</summary>
        internal string DocumentGroupName { get; set; } = Guid.Empty.ToString();
    }

    public partial class RibbonPanelCollection : ObservableCollection<RibbonPanel> { }

    public partial class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public partial class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
    }

    public partial class RibbonSubPanelSource : RibbonPanelSource { }

    public partial class RibbonItemCollection : List<RibbonItem> { }

    public enum RibbonItemSize { Standard, Large }

    public partial class RibbonItem
    {
        private object image;

        public string Id { get; set; }
        public string Text { get; set; }
        public object ToolTip { get; set; }
        public RibbonItemSize Size { get; set; }
        public bool ShowKeyTipsInToolTip { get; set; }
        public string Tab { get; set; }
        public RibbonPanelSource Panel { get; set; }

        /// <summary>A WPF image; kept as object in the field so that the stand-in loads where WPF does not run.</summary>
        public System.Windows.Media.ImageSource Image
        {
            get => (System.Windows.Media.ImageSource)image;
            set { image = value; }
        }
    }

    public partial class RibbonButton : RibbonItem
    {
        internal RibbonItemCollection SubItemList = new RibbonItemCollection();

        /// <summary>Not public in AdWindows either; read through reflection.</summary>
        internal RibbonItemCollection SubItems => SubItemList.Count == 0 ? null : SubItemList;
    }

    public partial class RibbonRowPanel : RibbonItem
    {
        public RibbonSubPanelSource Source { get; set; } = new RibbonSubPanelSource();
    }

    public partial class RibbonRadioButtonGroup : RibbonItem { }
    public partial class RibbonSplitButton : RibbonButton { }
    public partial class RibbonCombo : RibbonItem { }

    public partial class RibbonToolTip
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public object ExtendedContent { get; set; }
        public string HelpTopic { get; set; }
        public override string ToString() => Content ?? Title ?? "";
    }

    public partial class ShortcutItem
    {
        public string ElementPath { get; set; }
        public bool GroupEnabled { get; set; }
        public Guid SourceDocumentGroup { get; set; }
        public string Key { get; set; }
    }

    public partial class Shortcuts : List<ShortcutItem>
    {
        public bool IsListening { get; private set; }
        public void StartListening() { IsListening = true; }
        public void StopListening() { IsListening = false; }
        public void Dispatch() { }
    }
}

namespace UIFrameworkServices
{
    /// <summary>Revit's UI framework services; nothing of it is called here.</summary>
    internal static partial class FrameworkServices { }
}
