// A stand-in for Revit's API, written for this project's callers: ribbon tabs, panels and buttons, recorded and shown on Autodesk.Windows.ComponentManager.Ribbon.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;
using Adw = Autodesk.Windows;

namespace Autodesk.Revit.UI
{
    public partial class UIControlledApplication
    {
        private readonly Dictionary<string, List<RibbonPanel>> tabs = new Dictionary<string, List<RibbonPanel>>();

        public UIControlledApplication(ControlledApplication application) { ControlledApplication = application; }

        public ControlledApplication ControlledApplication { get; }
        /// <summary>
        /// Always zero in this stub; Revit gives the handle of its main window.
        /// </summary>
        public IntPtr MainWindowHandle => IntPtr.Zero;

        public event EventHandler<IdlingEventArgs> Idling;
        /// <summary>
        /// Never raised in this stub, unlike Revit, which raises it when a view is activated; only
        /// Idling can be raised, through RaiseIdling.
        /// </summary>
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;

        /// <summary>The dockable panes registered, by id; the host reads them.</summary>
        public Dictionary<DockablePaneId, string> DockablePanes { get; } = new Dictionary<DockablePaneId, string>();

        public void CreateRibbonTab(string tabName)
        {
            if (tabs.ContainsKey(tabName))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " already exists.");
            }
            tabs.Add(tabName, new List<RibbonPanel>());
            Adw.ComponentManager.Ribbon.Tabs.Add(new Adw.RibbonTab { Id = tabName, Title = tabName });
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!tabs.TryGetValue(tabName, out var panels))
            {
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            }
            var adwPanel = new Adw.RibbonPanel { Source = new Adw.RibbonPanelSource { Title = panelName, Id = tabName + "%" + panelName } };
            Adw.ComponentManager.Ribbon.Tabs.First(t => t.Id == tabName).Panels.Add(adwPanel);
            var panel = new RibbonPanel(tabName, panelName, adwPanel);
            panels.Add(panel);
            return panel;
        }

        /// <summary>
        /// Throws here unless a tab named Add-Ins was created through CreateRibbonTab, since the
        /// stub has no built-in tabs; Revit puts such panels on its own Add-Ins tab.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel("Add-Ins", panelName);

        public List<RibbonPanel> GetRibbonPanels(string tabName) => tabs.TryGetValue(tabName, out var p) ? p.ToList() : new List<RibbonPanel>();

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            var data = new DockablePaneProviderData();
            provider.SetupDockablePane(data);
            DockablePanes.Add(id, title);
        }

        public void RaiseIdling() => Idling?.Invoke(this, new IdlingEventArgs());
    }

    public enum RibbonItemType { PushButton, PulldownButton, SplitButton, ToggleButton, RadioButtonGroup, ComboBoxMember, ComboBox, TextBox, SlideOut }

    public enum ContextualHelpType { None, Url, ContextId, ChmFile }

    public partial class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType type, string path) { HelpType = type; HelpPath = path; }
        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; }
    }

    public abstract partial class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
    }

    public partial class ButtonData : RibbonItemData
    {
        public ButtonData(string name, string text) : base(name) { Text = text; }
    }

    public partial class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public partial class ToggleButtonData : PushButtonData
    {
        public ToggleButtonData(string name, string text, string assemblyName, string className) : base(name, text, assemblyName, className) { }
    }

    public partial class PulldownButtonData : ButtonData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public partial class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }

    public partial class RadioButtonGroupData : RibbonItemData
    {
        public RadioButtonGroupData(string name) : base(name) { }
    }

    public partial class ComboBoxData : RibbonItemData
    {
        public ComboBoxData(string name) : base(name) { }
    }

    public partial class ComboBoxMemberData : RibbonItemData
    {
        public ComboBoxMemberData(string name, string text) : base(name) { Text = text; }
    }

    public partial class RibbonPanel
    {
        private readonly string tabName;
        private readonly Adw.RibbonPanel adwPanel;
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name, Adw.RibbonPanel adwPanel)
        {
            this.tabName = tabName;
            this.adwPanel = adwPanel;
            Name = name;
        }

        public string Name { get; }
        public string Title { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public IList<RibbonItem> GetItems() => items.ToList();

        public RibbonItem AddItem(RibbonItemData data)
        {
            var item = RibbonItem.From(data, tabName, Name);
            items.Add(item);
            adwPanel.Source.Items.Add(item.AdwItem);
            return item;
        }

        /// <summary>
        /// The items are added one after another as separate buttons; Revit stacks two or three
        /// items in one column of the panel.
        /// </summary>
        public IList<RibbonItem> AddStackedItems(RibbonItemData a, RibbonItemData b) => new List<RibbonItem> { AddItem(a), AddItem(b) };
        public IList<RibbonItem> AddStackedItems(RibbonItemData a, RibbonItemData b, RibbonItemData c) => new List<RibbonItem> { AddItem(a), AddItem(b), AddItem(c) };
        /// <summary>
        /// Does nothing in this stub; Revit adds a separator to the panel.
        /// </summary>
        public void AddSeparator() { }
    }

    public abstract partial class RibbonItem
    {
        internal Adw.RibbonItem AdwItem;

        public string Name { get; internal set; }
        public string ItemText
        {
            get => AdwItem.Text;
            set { AdwItem.Text = value; }
        }
        public string ToolTip
        {
            get => AdwItem.ToolTip as string;
            set { AdwItem.ToolTip = value; }
        }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public RibbonItemType ItemType { get; internal set; }

        internal static RibbonItem From(RibbonItemData data, string tabName, string panelName)
        {
            RibbonItem item;
            switch (data)
            {
                case ToggleButtonData t: item = new ToggleButton { AssemblyName = t.AssemblyName, ClassName = t.ClassName, ItemType = RibbonItemType.ToggleButton }; break;
                case PushButtonData p: item = new PushButton { AssemblyName = p.AssemblyName, ClassName = p.ClassName, ItemType = RibbonItemType.PushButton }; break;
                case SplitButtonData _: item = new SplitButton { ItemType = RibbonItemType.SplitButton }; break;
                case PulldownButtonData _: item = new PulldownButton { ItemType = RibbonItemType.PulldownButton }; break;
                case RadioButtonGroupData _: item = new RadioButtonGroup { ItemType = RibbonItemType.RadioButtonGroup }; break;
                case ComboBoxData _: item = new ComboBox { ItemType = RibbonItemType.ComboBox }; break;
                case ComboBoxMemberData _: item = new ComboBoxMember { ItemType = RibbonItemType.ComboBoxMember }; break;
                default: throw new Autodesk.Revit.Exceptions.ArgumentException("Unknown ribbon item data.");
            }
            item.Name = data.Name;
            item.AdwItem = new Adw.RibbonButton
            {
                Id = "CustomCtrl_%CustomCtrl_%" + tabName + "%" + panelName + "%" + data.Name,
                Text = data.Text,
                ToolTip = data.ToolTip,
                Tab = tabName
            };
            return item;
        }
    }

    public partial class RibbonButton : RibbonItem
    {
        public ContextualHelp ContextualHelp { get; private set; }
        public void SetContextualHelp(ContextualHelp help) { ContextualHelp = help; }
    }

    public partial class PushButton : RibbonButton
    {
        public string AssemblyName { get; internal set; }
        public string ClassName { get; internal set; }
    }

    public partial class ToggleButton : PushButton { }

    public partial class PulldownButton : RibbonButton
    {
        private readonly List<PushButton> buttons = new List<PushButton>();

        public PushButton AddPushButton(PushButtonData data)
        {
            var button = (PushButton)From(data, AdwItem.Tab, Name);
            buttons.Add(button);
            ((Adw.RibbonButton)AdwItem).SubItemList.Add(button.AdwItem);
            return button;
        }

        public IList<RibbonItem> GetItems() => buttons.Cast<RibbonItem>().ToList();
        /// <summary>
        /// Does nothing here; Revit adds a separator to the pulldown's list.
        /// </summary>
        public void AddSeparator() { }
    }

    public partial class SplitButton : PulldownButton
    {
        public bool IsSynchronizedWithCurrentItem { get; set; }
    }

    public partial class RadioButtonGroup : RibbonItem
    {
        private readonly List<ToggleButton> buttons = new List<ToggleButton>();

        public ToggleButton AddItem(ToggleButtonData data)
        {
            var button = (ToggleButton)From(data, AdwItem.Tab, Name);
            buttons.Add(button);
            return button;
        }
    }

    public partial class ComboBox : RibbonItem
    {
        private readonly List<ComboBoxMember> members = new List<ComboBoxMember>();

        public ComboBoxMember AddItem(ComboBoxMemberData data)
        {
            var member = (ComboBoxMember)From(data, AdwItem.Tab, Name);
            members.Add(member);
            return member;
        }

        public IList<ComboBoxMember> GetItems() => members.ToList();
    }

    public partial class ComboBoxMember : RibbonItem
    {
        public string GroupName { get; set; }
    }

    public partial class DockablePaneId
    {
        public DockablePaneId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public override bool Equals(object obj) => obj is DockablePaneId other && other.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
    }

    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }

    public enum DockPosition { Top = 56, Left, Right, Bottom, Floating, Tabbed }

    public partial class DockablePaneState
    {
        public DockPosition DockPosition { get; set; }
        public int MinimumWidth { get; set; }
        public int MinimumHeight { get; set; }
    }

    public partial class DockablePaneProviderData
    {
        private object element;

        /// <summary>A WPF element; kept as object in the field so that the stand-in loads where WPF does not run.</summary>
        public System.Windows.FrameworkElement FrameworkElement
        {
            get => (System.Windows.FrameworkElement)element;
            set { element = value; }
        }

        public DockablePaneState InitialState { get; set; }
    }

    /// <summary>The commands that Revit itself offers; the stand-in has a few.</summary>
    public enum PostableCommand
    {
        Wall = 32802, Door, Window, Floor, Column, Grid, Level, Room, Dimension, Text, Purge
    }

    public partial class RevitCommandId
    {
        private RevitCommandId(string name, int id) { Name = name; Id = id; }

        public string Name { get; }
        public int Id { get; }

        public static RevitCommandId LookupPostableCommandId(PostableCommand command)
        {
            return new RevitCommandId("ID_" + command.ToString().ToUpperInvariant(), (int)command);
        }

        public static RevitCommandId LookupCommandId(string name)
        {
            // Any name gives an id here, made from the name's hash code; Revit gives null for a
            // name it does not know.
            return new RevitCommandId(name, name.GetHashCode());
        }
    }
}
