/*
 * Builds Revit ribbon tabs, panels and buttons from an XML layout file and adjusts the underlying
 * Autodesk.Windows ribbon items for keyboard shortcuts and tooltips. RibbonMenu loads the XML and
 * walks Tab, Panel and item elements, skipping any marked for the running Revit version. It turns
 * each item into Revit API item data through CreateRibbonItemData, adds it to a panel, then fills
 * containers and applies images, keys, help and text through SetRibbonItemInfo. RibbonItemHelper
 * reaches the Autodesk.Windows item behind an API item by reflection, then edits its tooltip or
 * registers a ShortcutItem in the ribbon's shortcut list. The constructor records the version and
 * a public CreateMenu overload sets the shortcut flag before the private CreateMenu runs.
 */
using Autodesk.Revit.UI;
using Autodesk.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using UIFrameworkServices;
using CalreRen;
using MessageBox = System.Windows.Forms.MessageBox;

namespace EvleTra
{
    /// <summary>
    /// 获取Revit窗口菜单项的辅助对象
    /// </summary>
    public static class RibbonItemHelper
    {
        /// <summary>
        /// 设置按钮快捷键
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool SetShortCut(this Autodesk.Revit.UI.RibbonButton btn, string key)
        {
            // Wraps the private SetShortCut: any exception thrown while reaching the underlying
            // item or registering the key is swallowed, so callers only ever see true or false.
            try
            {
                var item = GetRibbonItem2(btn);
                // A null result means the private _item field did not hold an
                // Autodesk.Windows.RibbonItem.
                if (item != null)
                {
                    return item.SetShortCut(key);
                }
            }
            catch
            {
            }

            // Reached when the underlying item is null or when anything above threw.
            return false;
        }

        /// <summary>
        /// 设置按钮的视频帮助
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="videopath"></param>
        /// <returns></returns>
        public static bool SetVideoHelp(this Autodesk.Revit.UI.RibbonButton btn, string videopath)
        {
            // Reads the underlying item's current tooltip, puts videopath in its HelpTopic and
            // writes it back. A tooltip that is not a RibbonToolTip leaves toolTip null, so the
            // next assignment throws into the empty catch.
            try
            {
                var item = GetRibbonItem2(btn);
                if (item != null)
                {
                    var toolTip = item.ToolTip as RibbonToolTip;
                    toolTip.HelpTopic = videopath;
                    // The tooltip is written back through reflection, so a quad-state item
                    // receives it in the property it uses.
                    SetRibbonItemToolTip(btn, toolTip);
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// 获取底层RibbonItem菜单对象
        /// </summary>
        /// <param name="btn">API端的菜单项对象</param>
        /// <returns></returns>
        private static Autodesk.Windows.RibbonItem GetRibbonItem2(Autodesk.Revit.UI.RibbonItem btn)
        {
            // Two reflection hops: the API item's private m_itemData field holds a data object,
            // and that object's private _item field holds the Autodesk.Windows item.
            // GetDeclaredField sees only fields declared on the exact runtime type; if either
            // field is not found it returns null and the following GetValue call throws.
            var btnData = btn.GetType()
                .GetTypeInfo()
                .GetDeclaredField("m_itemData")
                .GetValue(btn);

            // The as cast yields null when _item holds some other type; the callers test for that.
            return btnData.GetType()
                .GetTypeInfo()
                .GetDeclaredField("_item")
                .GetValue(btnData) as Autodesk.Windows.RibbonItem;
        }

        /// <summary>
        /// 设置菜单的底层ToolTip说明
        /// </summary>
        /// <param name="item"></param>
        /// <param name="toolTip"></param>
        private static void SetRibbonItemToolTip(Autodesk.Revit.UI.RibbonItem item, RibbonToolTip toolTip)
        {
            // The underlying item is fetched again from the API item, the same way the public
            // methods fetch it.
            var ribbonItem = GetRibbonItem2(item);
            // IsQuadState is a non-public instance property. If it is not found, the ?. yields
            // null and the cast to bool throws, which the public SetVideoHelp catch absorbs.
            bool nb1 = (bool)ribbonItem.GetType().GetProperty("IsQuadState", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ribbonItem, null);

            // Quad-state items keep their tooltip in QuadStateToolTip, others in ToolTip. If the
            // chosen property is not found, nothing is written.
            ribbonItem.GetType()
                .GetProperty(nb1 ? "QuadStateToolTip" : "ToolTip", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.SetValue(ribbonItem, toolTip, null);
        }

        /// <summary>
        /// 设置菜单项的快捷方式
        /// </summary>
        /// <param name="commandItem"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static bool SetShortCut(this Autodesk.Windows.RibbonItem commandItem, string key)
        {
            // A null item throws instead of returning false; the public wrapper's catch turns that
            // into false.
            if (commandItem == null)
            {
                throw new Exception();
            }

            // Both the item's tab and its panel must be found in the live ribbon. If either is
            // missing, the method returns false and no shortcut entry is touched.
            RibbonTab ribbonTab = (from t in ComponentManager.Ribbon.Tabs
                                   where t.Id == commandItem.Tab
                                   select t).FirstOrDefault();

            if (ribbonTab == null)
            {
                return false;
            }

            // The panel is matched by its Source being equal to the item's Panel value, not by
            // name.
            Autodesk.Windows.RibbonPanel ribbonPanel = (from s in ribbonTab.Panels
                                                        where s.Source == commandItem.Panel
                                                        select s).FirstOrDefault();
            if (ribbonPanel == null)
            {
                return false;
            }

            // Radio groups, split buttons and combos are addressed by their PathStack property,
            // other items by Path. The string value becomes the ShortcutItem.ElementPath used to
            // find an existing entry.
            string propetyName = "Path";
            if (commandItem is RibbonRadioButtonGroup || commandItem is RibbonSplitButton || commandItem is RibbonCombo)
            {
                propetyName = "PathStack";
            }

            // A missing property or a null value throws here. The exception passes to the caller,
            // which for the public wrapper means false.
            string path = commandItem.GetType().GetProperty(propetyName)
                .GetValue(commandItem, null).ToString();

            // An existing entry with the same element path is reused, so a second call with a new
            // key rebinds that entry instead of adding a duplicate.
            ShortcutItem sci = (from s in ComponentManager.Ribbon.Shortcuts
                                where path == s.ElementPath
                                select s).FirstOrDefault();

            if (sci == null)
            {
                // A new entry needs the tab's document group, read from the non-public
                // DocumentGroupName property. The Guid constructor throws if that string is not in
                // GUID form.
                string tabDocumentGroupName = typeof(RibbonTab).GetProperty("DocumentGroupName",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ribbonTab, null)
                    .ToString();
                Guid sourceDocumentGroup = new Guid(tabDocumentGroupName);

                // The new entry gets the element path, an enabled group, the tab's document group
                // and the key.
                sci = new ShortcutItem();
                sci.ElementPath = path;
                sci.GroupEnabled = true;
                sci.SourceDocumentGroup = sourceDocumentGroup;
                sci.Key = key;
                // The new entry is inserted at index 0, then Dispatch is called so the ribbon's
                // shortcut list takes up the change.
                ComponentManager.Ribbon.Shortcuts.Insert(0, sci);
                ComponentManager.Ribbon.Shortcuts.Dispatch();
            }
            else
            {
                // Rebinding changes only the key; the entry keeps its position and its other
                // fields.
                sci.Key = key;
                ComponentManager.Ribbon.Shortcuts.Dispatch();
            }

            // True is returned once Dispatch has run; the key text itself is not checked here.
            return true;
        }
    }

    /// <summary>
    /// Revit工具栏菜单助手类
    /// </summary>
    public class RibbonMenu
    {
        #region 菜单所引用的库文件路径信息 
        private string m_DllPath; //引用的DLL文件路径
        private string m_ImagePath; //引用的图片文件的路径
        private string m_ToolTipImagePath; //引用的ToolTip的动画的路径
        private string m_ToolTipVideoPath; //引用的ToolTip的视频的路径
        #endregion

        #region  菜单文件
        private string m_XmlFilePath; //菜单配置文件路径
        /// <summary>
        /// Holds the XML loaded by the most recent private CreateMenu call.
        /// </summary>
        private XDocument m_xdoc;
        #endregion

        #region Revit版本
        /// <summary>
        /// Set by the constructors only for version numbers 2019 through 2024. Any other version
        /// leaves it null: IsCreatRibbon then looks for an attribute named just "R", and
        /// SetRibbonItemInfo treats the version as not 2019.
        /// </summary>
        private string m_RevitRunVersion;
        #endregion

        #region  F1显示帮助信息

        /// <summary>
        /// 菜单项目调用的dll文件F1显示帮助网页地址
        /// </summary>
        public string mHelpURLTipSC;

        public event RibbonTextBoxKeyPressHandler RibbonTextBoxKeyPressEvent;
        public event RibbonComBoxItemCHangedHandler RibbonComboItemChangedEvent;

        public delegate void RibbonTextBoxKeyPressHandler(object sender, Autodesk.Revit.UI.Events.TextBoxEnterPressedEventArgs args);

        public delegate void RibbonComBoxItemCHangedHandler(object sender,
            Autodesk.Revit.UI.Events.ComboBoxCurrentChangedEventArgs args);

        #endregion

        #region  菜单快捷键
        /// <summary>
        /// Only CreateMenu(string[]) assigns this; the private SetShortCut applies keys when it
        /// equals "KM" or is still unassigned.
        /// </summary>
        public string brirodorSKSetting;
        /// <summary>
        /// SetRibbonItemInfo reads this flag before applying any key. Each public CreateMenu
        /// overload sets it before building the menu.
        /// </summary>
        private bool useShortcut;
        public List<string> existOBVAZAShortCutList;
        #endregion

        #region Temp
        /// <summary>
        /// Holds whichever application object the constructor received. Tabs and panels are created
        /// only when it is a UIControlledApplication. With a UIApplication the ?. calls in
        /// CreateMenu yield nothing, so no tab is made and each panel reference stays null.
        /// </summary>
        private object m_uiconapp;
        #endregion

        /// <summary>
        /// RibbonMenu帮助类构造函数
        /// </summary>
        /// <param name="application">Revit的UIControlledApplication对象</param>
        /// <param name="xmlfilepath">菜单XML配置文件路径</param>
        /// <param name="dllpath">菜单命令所引用的DLL文件路径</param>
        /// <param name="imagepath">菜单图片文件路径</param>
        /// <param name="tooltipimagepath">菜单ToolTip所用的动画文件路径</param>
        /// <param name="tooltipvideopath">菜单ToolTip所用的视频文件路径</param>
        public RibbonMenu(Autodesk.Revit.UI.UIControlledApplication application,
            string xmlfilepath,
            string dllpath,
            string imagepath,
            string tooltipimagepath = "",
            string tooltipvideopath = "")
        {
            // Only paths and the application are stored here; the XML is not read until CreateMenu
            // runs.
            m_XmlFilePath = xmlfilepath;
            m_DllPath = dllpath;
            m_ImagePath = imagepath;
            m_ToolTipImagePath = tooltipimagepath;
            m_ToolTipVideoPath = tooltipvideopath;
            m_uiconapp = application;
            existOBVAZAShortCutList = new List<string>();

            // The running version number is copied only if it is one of six listed years. For
            // example, "2022" gives "2022", and IsCreatRibbon later tests the attribute name
            // "R2022".
            if (application.ControlledApplication.VersionNumber.Equals("2019"))
            {
                m_RevitRunVersion = "2019";
            }
            else if (application.ControlledApplication.VersionNumber.Equals("2020"))
            {
                m_RevitRunVersion = "2020";
            }
            else if (application.ControlledApplication.VersionNumber.Equals("2021"))
            {
                m_RevitRunVersion = "2021";
            }
            else if (application.ControlledApplication.VersionNumber.Equals("2022"))
            {
                m_RevitRunVersion = "2022";
            }
            else if (application.ControlledApplication.VersionNumber.Equals("2023"))
            {
                m_RevitRunVersion = "2023";
            }
            else if (application.ControlledApplication.VersionNumber.Equals("2024"))
            {
                m_RevitRunVersion = "2024";
            }
        }

        /// <summary>
        /// Same as the other constructor, but the version comes from UIApplication.Application.
        /// Because m_uiconapp then is not a UIControlledApplication, CreateMenu creates no tabs or
        /// panels.
        /// </summary>
        public RibbonMenu(Autodesk.Revit.UI.UIApplication application,
            string xmlfilepath,
            string dllpath,
            string imagepath,
            string tooltipimagepath = "",
            string tooltipvideopath = "")
        {
            m_XmlFilePath = xmlfilepath;
            m_DllPath = dllpath;
            m_ImagePath = imagepath;
            m_ToolTipImagePath = tooltipimagepath;
            m_ToolTipVideoPath = tooltipvideopath;
            m_uiconapp = application;
            existOBVAZAShortCutList = new List<string>();

            if (application.Application.VersionNumber.Equals("2019"))
            {
                m_RevitRunVersion = "2019";
            }
            else if (application.Application.VersionNumber.Equals("2020"))
            {
                m_RevitRunVersion = "2020";
            }
            else if (application.Application.VersionNumber.Equals("2021"))
            {
                m_RevitRunVersion = "2021";
            }
            else if (application.Application.VersionNumber.Equals("2022"))
            {
                m_RevitRunVersion = "2022";
            }
            else if (application.Application.VersionNumber.Equals("2023"))
            {
                m_RevitRunVersion = "2023";
            }
            else if (application.Application.VersionNumber.Equals("2024"))
            {
                m_RevitRunVersion = "2024";
            }
        }

        /// <summary>
        /// 创建Ribbon菜单
        /// </summary>
        /// <returns></returns>
        public List<string> CreateMenu(string[] strAfterTabNames = null)
        {
            // Collects the titles of the ribbon tabs that currently exist; any failure while
            // reading them is ignored.
            List<string> revitTabNames = new List<string>();
            try
            {
                foreach (RibbonTab t in ComponentManager.Ribbon.Tabs)
                {
                    revitTabNames.Add(t.Title);
                }
            }
            catch
            {
            }

            //读取配置文件中的快捷键设置
            brirodorSKSetting = BRIRODORDesignAPIProject.BrirodorWorkEnvironment.ReadValueFromIni("Shortcut", "ShortcutOBVAZASetting");
            // Only the exact value "KM" turns shortcuts on. Any other value leaves useShortcut as
            // it was, and a null from the read makes Equals throw.
            if (brirodorSKSetting.Equals("KM"))
            {
                useShortcut = true;
            }

            // Returns the names of the panels created by the private CreateMenu.
            return CreateMenu();
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        /// <param name="bShortCut">true表示 使用快捷键 false表示 不使用快捷键</param>
        /// <param name="strAfterTabNames"></param>
        public void CreateMenu(bool bShortCut, string[] strAfterTabNames = null)
        {
            // This overload takes the flag directly and does not read the ini file, so
            // brirodorSKSetting keeps whatever value it already had.
            useShortcut = bShortCut;
            // Tab titles are collected as in the other overload, and errors are ignored the same
            // way.
            List<string> revitTabNames = null;
            try
            {
                revitTabNames = new List<string>();
                foreach (RibbonTab t in ComponentManager.Ribbon.Tabs)
                {
                    revitTabNames.Add(t.Title);
                }
            }
            catch
            {
            }

            // The list of created panel names is dropped by this overload.
            CreateMenu();
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> CreateMenu()
        {
            // Names of the panels actually created, in creation order, returned to the caller.
            List<string> panelNameCreated = new List<string>();
            #region 解析工具栏XML配置文件
            //使用Linq加载XML文件配置
            XDocument xdoc = XDocument.Load(m_XmlFilePath);
            // A missing or malformed XML file makes XDocument.Load throw. No caller in this class
            // catches that, so it leaves CreateMenu.
            m_xdoc = xdoc;
            //从XML节点中获取菜单树
            var tabNodes = from m in xdoc.Descendants()
                           where m.Name == "Tab"
                           where IsCreatRibbon(m)
                           select m;

            // Tab elements are taken from anywhere in the document. The tab name comes from the
            // Tab element's parent, not from the Tab itself, so that parent must carry a Name
            // attribute. Any exception from CreateRibbonTab is ignored, and the loop goes on to
            // panels.
            foreach (XElement t in tabNodes)
            {
                //获取菜单树中的菜单选项卡节点
                string name = t.Parent.Attribute("Name").Value;

                //在Revit应用程序界面创建一个菜单选项卡
                try
                {
                    (m_uiconapp as UIControlledApplication)?.CreateRibbonTab(t.Parent.Attribute("Name").Value);
                }
                catch
                {
                }

                // Panels are built only when the Tab sits directly under the RevitRibbon element.
                // They are searched across the whole document and matched only by their parent's
                // Name equalling that tab name.
                if (t.Parent.Name == "RevitRibbon")
                {
                    //获取菜单树中菜单选项卡节点下的菜单命令面板节点
                    var panelNodes = from m in xdoc.Descendants()
                                     where m.Name == "PanelGroup" ||
                                           m.Name == "Panel"
                                     where IsCreatRibbon(m)
                                     where m.Parent.Attribute("Name").Value == name
                                     select m;

                    foreach (XElement panel in panelNodes)
                    {
                        //在Revit应用程序界面创建菜单命令面板
                        Autodesk.Revit.UI.RibbonPanel rp = null;
                        // A panel whose creation throws is skipped together with all its items.
                        try
                        {
                            rp = (m_uiconapp as UIControlledApplication)?.CreateRibbonPanel(
                                t.Parent.Attribute("Name").Value,
                                panel.Attribute("Name").Value);
                        }
                        catch
                        {
                            continue;
                        }

                        // Only direct children of this panel element become items, in document
                        // order. They must have one of the six item element names and must not be
                        // excluded for the running version.
                        if (rp != null)
                        {
                            panelNameCreated.Add(rp.Name);
                        }

                        #region 显示在Revit菜单标签上
                        //获取菜单面板内的Item的子菜单项集合
                        var itemsNodes = from m in xdoc.Descendants()
                                         where m.Name == "Item" ||
                                               m.Name == "Stack" ||
                                               m.Name == "ComboBox" ||
                                               m.Name == "RadioButtonGroup" ||
                                               m.Name == "PulldownButton" ||
                                               m.Name == "SplitButton"
                                         where IsCreatRibbon(m)
                                         where m.Parent == panel
                                         select m;

                        //遍历菜单面板内的子菜单集合，将其一一创建
                        foreach (XElement itemNode in itemsNodes)
                        {
                            // Each child goes to CreateItem, which adds it either as a single item
                            // or as a filled container.
                            CreateItem(rp, itemNode);
                        }
                        #endregion

                    }
                }
            }

            // Panels whose creation threw, or that returned null, are not in this list.
            return panelNameCreated;
            #endregion
        }

        /// <summary>
        /// 创建菜单项
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateItem(Autodesk.Revit.UI.RibbonPanel panel, XElement itemNode)
        {
            //获取当前菜单项类型
            RibbonMenuItemType type = (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), itemNode.Name.ToString());
            // The element name is parsed as RibbonMenuItemType. A name outside that enum throws,
            // and because no caller catches it, the rest of the menu build stops.
            switch (type)
            {
                // Containers are first added from their data and then filled from their own child
                // elements. The fill runs only when AddItem returns the expected type.
                case RibbonMenuItemType.ComboBox:
                    {
                        ComboBoxData data = CreateRibbonItemData(type, itemNode) as ComboBoxData;
                        if (data != null)
                        {
                            ComboBox comboBox = panel.AddItem(data) as ComboBox;
                            if (comboBox != null)
                            {
                                FillComboBox(comboBox, itemNode);
                            }
                        }

                        break;
                    }
                case RibbonMenuItemType.PulldownButton:
                    {
                        PulldownButtonData data = CreateRibbonItemData(type, itemNode) as PulldownButtonData;
                        if (data != null)
                        {
                            PulldownButton pulldownButton = panel.AddItem(data) as PulldownButton;
                            if (pulldownButton != null)
                            {
                                FillPulldownButton(pulldownButton, itemNode);
                            }
                        }

                        break;
                    }
                case RibbonMenuItemType.RadioButtonGroup:
                    {
                        RadioButtonGroupData data = CreateRibbonItemData(type, itemNode) as RadioButtonGroupData;
                        if (data != null)
                        {
                            RadioButtonGroup radioButtonGroup = panel.AddItem(data) as RadioButtonGroup;
                            if (radioButtonGroup != null)
                            {
                                FillRadioButtonGroup(radioButtonGroup, itemNode);
                            }
                        }

                        break;
                    }
                case RibbonMenuItemType.SplitButton:
                    {
                        SplitButtonData data = CreateRibbonItemData(type, itemNode) as SplitButtonData;
                        if (data != null)
                        {
                            SplitButton splitButton = panel.AddItem(data) as SplitButton;
                            if (splitButton != null)
                            {
                                FillSplitButton(splitButton, itemNode);
                            }
                        }

                        break;
                    }
                // A Stack is not added as a single item; FillStack adds its children to the panel
                // directly.
                case RibbonMenuItemType.Stack:
                    {
                        FillStack(panel, itemNode);
                        break;
                    }
                // Like FillStack, this path calls SetRibbonItemInfo, so images, keys, help and
                // text from the XML are applied to items added here.
                default:
                    {
                        // Item, PushButton and any other type not listed above come back from
                        // CreateRibbonItemData as PushButtonData; only Stack gives null.
                        RibbonItemData data = CreateRibbonItemData(type, itemNode);
                        if (data != null)
                        {
                            Autodesk.Revit.UI.RibbonItem item = panel.AddItem(data);
                            SetRibbonItemInfo(item, itemNode);
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// 创建一个菜单项RibbonItemData对象
        /// </summary>
        /// <param name="itemNode">包含了命令信息的XML节点</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RibbonItemData CreateRibbonItemData(XElement itemNode)
        {
            // Parses the element name itself, for child elements whose type the caller has not
            // parsed yet.
            RibbonMenuItemType type = (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), itemNode.Name.ToString());
            return CreateRibbonItemData(type, itemNode);
        }

        /// <summary>
        /// 创建RibbonItemData对象的辅助方法
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemNode"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private RibbonItemData CreateRibbonItemData(RibbonMenuItemType type, XElement itemNode)
        {
            // The internal name is the Name attribute plus "_%" plus the element's hash code. Two
            // elements with the same Name therefore still get different names. A missing Name
            // attribute throws here.
            string itemName = itemNode.Attribute("Name").Value + "_%" + itemNode.GetHashCode();
            switch (type)
            {
                case RibbonMenuItemType.ComboBox:
                    return new ComboBoxData(itemName);
                case RibbonMenuItemType.ComboBoxMember:
                    return new ComboBoxMemberData(itemName, itemNode.Attribute("Text").Value);
                case RibbonMenuItemType.PulldownButton:
                    return new PulldownButtonData(itemName, itemNode.Attribute("Text").Value);
                case RibbonMenuItemType.SplitButton:
                    return new SplitButtonData(itemName, itemNode.Attribute("Text").Value);
                case RibbonMenuItemType.RadioButtonGroup:
                    return new RadioButtonGroupData(itemName);
            }

            // Stack falls through the switch and returns null. Every remaining type becomes a
            // PushButtonData built from the Text, AssemblyName and ClassFullName attributes, all
            // required. AssemblyName is joined to m_DllPath.
            if (type != RibbonMenuItemType.Stack &&
                type != RibbonMenuItemType.PulldownButton &&
                type != RibbonMenuItemType.RadioButtonGroup &&
                type != RibbonMenuItemType.SplitButton)
            {
                return new PushButtonData(
                    itemNode.Attribute("Name").Value + "_%" + itemNode.GetHashCode(),
                    itemNode.Attribute("Text").Value,
                    Path.Combine(m_DllPath, itemNode.Attribute("AssemblyName").Value),
                    itemNode.Attribute("ClassFullName").Value)
                {
                    // The ToolTip attribute is optional; without it the ToolTip is null.
                    ToolTip = itemNode.Attribute("ToolTip")?.Value
                };
            }

            return null;
        }

        /// <summary>
        /// 设置ComboBox
        /// </summary>
        /// <param name="comboBox">ComboBox对象</param>
        /// <param name="itemNode">ComboBox的xml节点</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillComboBox(ComboBox comboBox, XElement itemNode)
        {
            // Filtering Descendants by Parent == itemNode keeps direct children only, the same set
            // Elements() would return.
            IEnumerable<XElement> childItemNodes = from m in itemNode.Descendants()
                                                   where m.Parent == itemNode
                                                   where IsCreatRibbon(m)
                                                   select m;

            foreach (XElement childItemNode in childItemNodes)
            {
                RibbonMenuItemType type = (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), childItemNode.Name.ToString());

                // Only ComboBoxMember children are added. Every child name must still parse as
                // RibbonMenuItemType, or Enum.Parse throws.
                if (type == RibbonMenuItemType.ComboBoxMember)
                {
                    RibbonItemData ribbonItemData = CreateRibbonItemData(childItemNode);
                    if (ribbonItemData is null)
                    {
                        continue;
                    }

                    // The Text, GroupName and ItemText attributes must all exist on the member
                    // element, or reading .Value throws.
                    ComboBoxMember comboboxMemeber = comboBox.AddItem(ribbonItemData as ComboBoxMemberData);
                    comboboxMemeber.ItemText = childItemNode.Attribute("Text").Value;
                    comboboxMemeber.GroupName = childItemNode.Attribute("GroupName").Value;
                    comboboxMemeber.ItemText = childItemNode.Attribute("ItemText").Value;
                }
            }
        }

        /// <summary>
        /// 设置PulldownButton
        /// </summary>
        /// <param name="pulldownButton"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillPulldownButton(PulldownButton pulldownButton, XElement itemNode)
        {
            List<XElement> childItemNodes = (from m in itemNode.Descendants()
                                             where m.Parent == itemNode
                                             where IsCreatRibbon(m)
                                             select m).ToList();

            foreach (XElement childItemNode in childItemNodes)
            {
                RibbonMenuItemType type =
                    (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), childItemNode.Name.ToString());
                // Only PushButton children are added. No images, keys or help are applied to them
                // here, since SetRibbonItemInfo is not called on this path.
                if (type == RibbonMenuItemType.PushButton)
                {
                    var ribbonItemData = CreateRibbonItemData(childItemNode);
                    if (ribbonItemData is null)
                    {
                        continue;
                    }

                    // Buttons are appended in document order, and the first one becomes the
                    // pulldown's first entry.
                    PushButton pushButton = pulldownButton.AddPushButton(
                        ribbonItemData as PushButtonData);
                }
            }
        }

        /// <summary>
        /// 设置SplitButton
        /// </summary>
        /// <param name="splitButton"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillSplitButton(SplitButton splitButton, XElement itemNode)
        {
            List<XElement> childItemNodes = (from m in itemNode.Descendants()
                                             where m.Parent == itemNode
                                             where IsCreatRibbon(m)
                                             select m).ToList();

            foreach (XElement childItemNode in childItemNodes)
            {
                RibbonMenuItemType type =
                    (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), childItemNode.Name.ToString());

                // As in FillPulldownButton, children with any other element name are passed over.
                if (type == RibbonMenuItemType.PushButton)
                {
                    RibbonItemData ribbonItemData = CreateRibbonItemData(childItemNode);
                    PushButton pushButton = splitButton.AddPushButton(ribbonItemData as PushButtonData);
                    // A child with IsSeparator="true" gets a separator directly after it. Any
                    // other value, or no attribute at all, adds none.
                    if (childItemNode.Attribute("IsSeparator") != null && childItemNode.Attribute("IsSeparator").Value == "true")
                    {
                        splitButton.AddSeparator();
                    }
                }
            }
        }

        /// <summary>
        /// 设置RadioButton
        /// </summary>
        /// <param name="radioButtonGroup"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillRadioButtonGroup(RadioButtonGroup radioButtonGroup, XElement itemNode)
        {
            List<XElement> childItemNodes = (from m in itemNode.Descendants()
                                             where m.Parent == itemNode
                                             where IsCreatRibbon(m)
                                             select m).ToList();

            foreach (XElement childItemNode in childItemNodes)
            {
                // Every child is passed on, whatever its element name. For command elements
                // CreateRibbonItemData returns PushButtonData, and radio groups take toggle
                // buttons. So that data is rebuilt as ToggleButtonData with the same name, text,
                // assembly, class and tooltip.
                RibbonItemData ribbonItemData = CreateRibbonItemData(childItemNode);
                if (ribbonItemData is null)
                {
                    continue;
                }

                PushButtonData pushButtonData = ribbonItemData as PushButtonData;
                ToggleButton toggleButton = radioButtonGroup.AddItem(
                    ribbonItemData as ToggleButtonData ?? new ToggleButtonData(pushButtonData.Name, pushButtonData.Text, pushButtonData.AssemblyName, pushButtonData.ClassName) { ToolTip = pushButtonData.ToolTip });
            }
        }

        /// <summary>
        /// 设置Stack
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillStack(Autodesk.Revit.UI.RibbonPanel panel, XElement itemNode)
        {
            List<XElement> childItemNodes = (from m in itemNode.Descendants()
                                             where m.Parent == itemNode
                                             where IsCreatRibbon(m)
                                             select m).ToList();

            List<Autodesk.Revit.UI.RibbonItemData> ribbonItemDatas = new List<RibbonItemData>();
            List<XElement> ribbonItemTypes = new List<XElement>();
            foreach (XElement childItemNode in childItemNodes)
            {
                // Here the child name is parsed as the API's Autodesk.Revit.UI.RibbonItemType, not
                // as RibbonMenuItemType. A child element name must exist in that enum, or
                // Enum.Parse throws.
                Autodesk.Revit.UI.RibbonItemType type = (Autodesk.Revit.UI.RibbonItemType)Enum.Parse(
                    typeof(Autodesk.Revit.UI.RibbonItemType),
                    childItemNode.Name.ToString());
                if (type == Autodesk.Revit.UI.RibbonItemType.PushButton)
                {
                    RibbonItemData ribbonItemData = CreateRibbonItemData(childItemNode);
                    if (!(ribbonItemData is null))
                    {
                        // ribbonItemDatas and ribbonItemTypes are filled together, so the same
                        // index refers to one button's data and its XML element.
                        ribbonItemDatas.Add(ribbonItemData);
                        ribbonItemTypes.Add(childItemNode);
                    }
                }
            }

            if (ribbonItemDatas.Count > 0)
            {
                // Buttons are added in groups of up to three: groups of three or two use the
                // stacked overloads and a single remaining button is added on its own.
                List<Autodesk.Revit.UI.RibbonItem> ribbonSubItems = new List<Autodesk.Revit.UI.RibbonItem>();
                // Worked case with 5 buttons: s=0 gives n=3, one stack of three; s=3 gives n=2,
                // one stack of two. ribbonSubItems ends with 5 entries in data order. With 4
                // buttons: one stack of three, then one plain button.
                for (int s = 0; s < ribbonItemDatas.Count; s += 3)
                {
                    int n = Math.Min(3, ribbonItemDatas.Count - s);
                    ribbonSubItems.AddRange(n == 3
                        ? panel.AddStackedItems(ribbonItemDatas[s], ribbonItemDatas[s + 1], ribbonItemDatas[s + 2])
                        : n == 2
                            ? panel.AddStackedItems(ribbonItemDatas[s], ribbonItemDatas[s + 1])
                            : new[] { panel.AddItem(ribbonItemDatas[s]) });
                }
                //处理缺省按钮
                for (int i = 0; i < ribbonItemDatas.Count; i++)
                {
                    // Index i pairs each created item with its XML element, because both lists are
                    // in the same order and every data object produced exactly one item.
                    Autodesk.Revit.UI.RibbonItem ribbonItem = ribbonSubItems[i];
                    XElement ribbonItemType = ribbonItemTypes[i];
                    Autodesk.Revit.UI.RibbonItemType type =
                        (Autodesk.Revit.UI.RibbonItemType)Enum.Parse(typeof(Autodesk.Revit.UI.RibbonItemType), ribbonItemType.Name.ToString());
                    if (type == Autodesk.Revit.UI.RibbonItemType.PushButton)
                    {
                        SetRibbonItemInfo(ribbonItem, ribbonItemType);
                        // DefaultItem="true" only has an effect when the created item is a
                        // SplitButton. Any other item type is left as it is.
                        if (ribbonItemTypes[i].Attribute("DefaultItem") != null && ribbonItemTypes[i].Attribute("DefaultItem").Value == "true")
                        {
                            SplitButton splitButton = ribbonSubItems[i] as SplitButton;
                            if (splitButton != null)
                            {
                                splitButton.IsSynchronizedWithCurrentItem = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the parents recursively until it finds an element named Panel. Returns that
        /// element, or null once the root, whose Parent is null, is passed without finding one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private XElement FindPanelNode(XElement itemNode)
        {
            XElement panel = itemNode.Parent;
            if (panel != null && panel.Name != "Panel")
            {
                return FindPanelNode(panel);
            }

            return panel;
        }

        /// <summary>
        /// 构建ribbon组件的辅助方法
        /// </summary>
        /// <param name="xElement">配置的XML节点</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsCreatRibbon(XElement xElement)
        {
            // An element is left out when it carries an attribute named "R" + m_RevitRunVersion
            // (R2022="true": an XML name cannot begin with a digit) whose value is exactly "true";
            // otherwise it is created.
            bool isshow = true;

            // The array holds one name, so only the running version's attribute is checked. With
            // an unrecognised version the name tested is just "R".
            string[] sYear = new string[] { "R" + m_RevitRunVersion };
            for (int i = 0; i < sYear.Length; i++)
            {
                if (xElement.Attribute(sYear[i]) != null && xElement.Attribute(sYear[i]).Value == "true")
                {
                    isshow = false;
                    break;
                }
            }

            return isshow;
        }

        /// <summary>
        /// 设置item的图片
        /// </summary>
        /// <param name="item"></param>
        /// <param name="property"></param>
        /// <param name="imageNode"></param>
        /// <param name="imgLocation"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetImage(Autodesk.Revit.UI.RibbonItem item, string property, XElement imageNode, string imgLocation)
        {
            // A null or empty image location means no image is set for this property.
            bool isShowIcon = !string.IsNullOrEmpty(imgLocation);
            if (!isShowIcon)
            {
                return;
            }

            string value;
            switch (m_RevitRunVersion)
            {
                case "2019":
                    value = imageNode.Value.ToString();
                    break;
                default:
                    value = imageNode.Value.ToString();
                    break;
            }

            //通过上级窗口程序集中查找ribbonitem属性
            PropertyInfo propInfo = item.GetType().GetProperty(property);
            if (propInfo != null)
            {
                // The path is m_ImagePath joined to the element text by plain concatenation, so
                // m_ImagePath must end with a separator. new Uri needs an absolute path; a
                // relative one throws, and the catch below shows a message box.
                string imgPath = m_ImagePath + value;
                try
                {
                    //设置按钮图片位置为项目的lmages文件夹下
                    propInfo.SetValue(item, new BitmapImage(new Uri(imgPath)), null);
                }
                catch
                {
                    // A load failure shows a message with the path instead of throwing, so
                    // building the menu goes on.
                    MessageBox.Show("图片不存在 ：" + imgPath);
                }
            }
        }

        /// <summary>
        /// Looks in m_ImagePath for a file named after chsItemText with .png, then .bmp, then .jpg.
        /// It then falls back to m_ImagePath + PropInHelpURL. If no file exists, the property is
        /// left unset. With the default empty chsItemText, the candidate names are just ".png",
        /// ".bmp" and ".jpg".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetImage(Autodesk.Revit.UI.RibbonItem item, string property, string PropInHelpURL, string imgLocation, string chsItemText = "")
        {
            bool isShowIcon = !string.IsNullOrEmpty(imgLocation);
            if (!isShowIcon)
            {
                return;
            }

            string value = PropInHelpURL;

            //通过上级窗口程序集中查找ribbonitem属性
            PropertyInfo propInfo = item.GetType().GetProperty(property);
            if (propInfo != null)
            {
                string imgPath = string.Empty;
                string im = $"{chsItemText}{".png"}";
                string im1 = $"{chsItemText}{".bmp"}";
                string im2 = $"{chsItemText}{".jpg"}";
                if (System.IO.File.Exists(Path.Combine(m_ImagePath, im)))
                {
                    imgPath = Path.Combine(m_ImagePath, im);
                }
                else if (System.IO.File.Exists(Path.Combine(m_ImagePath, im1)))
                {
                    imgPath = Path.Combine(m_ImagePath, im1);
                }
                else if (System.IO.File.Exists(Path.Combine(m_ImagePath, im2)))
                {
                    imgPath = Path.Combine(m_ImagePath, im2);
                }
                else if (System.IO.File.Exists(m_ImagePath + value))
                {
                    imgPath = m_ImagePath + value;
                }

                // Failures while creating the bitmap are shown with the exception message and
                // path, and the menu build continues.
                if (imgPath != string.Empty)
                {
                    try
                    {
                        //设置按钮图片位置为项目的lmages文件夹下
                        propInfo.SetValue(item, new BitmapImage(new Uri(imgPath)), null);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message + "\n" + "imgPath : " + imgPath);
                    }
                }
            }
        }

        /// <summary>
        /// 设置RibbonItem对象的Text属性
        /// </summary>
        /// <param name="item"></param>
        /// <param name="property"></param>
        /// <param name="textNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetText(Autodesk.Revit.UI.RibbonItem item, string property, XElement textNode)
        {
            // Both cases read the value2019 attribute of the given element, so an ItemText element
            // needs that attribute or reading .Value throws.
            string value;
            switch (m_RevitRunVersion)
            {
                case "2019":
                    value = textNode.Attribute("value2019").Value.ToString();
                    break;
                default:
                    value = textNode.Attribute("value2019").Value.ToString();
                    break;
            }

            // The property is looked up by name on the runtime type. If it is not found, the item
            // is left unchanged.
            Type itembType = item.GetType();
            // 获取属性
            PropertyInfo propInfo = itembType.GetProperty(property);
            // 设置属性值
            if (propInfo != null)
            {
                propInfo.SetValue(item, value, null);
            }
        }

        /// <summary>
        /// Writes chsItemText into ItemText, and only when the runtime type has a property named by
        /// property. Called from SetRibbonItemInfo with "HelpURL" and the default empty
        /// chsItemText.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetText(Autodesk.Revit.UI.RibbonItem item, string property, string PropInHelpURL, string chsItemText = "")
        {
            string value = PropInHelpURL;
            Type itembType = item.GetType();
            // 获取属性
            PropertyInfo propInfo = itembType.GetProperty(property);
            // 设置属性值
            if (propInfo != null)
            {
                PropertyInfo the_propInfo = itembType.GetProperty("ItemText");
                if (the_propInfo != null)
                {
                    the_propInfo.SetValue(item, chsItemText, null);
                }
            }
        }

        /// <summary>
        /// Binds the key through the RibbonItemHelper extension method, which works on the
        /// Autodesk.Windows item behind the button.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetShortCut(Autodesk.Revit.UI.RibbonButton item, string PropInHelpURL)
        {
            string value = PropInHelpURL;
            try
            {
                //首先确认是否存在快捷方式
                if (brirodorSKSetting == null || brirodorSKSetting.Equals("KM"))
                {
                    // Both branches bind the key from the XML; for a name with "%" the text before
                    // "_%" is also taken out, e.g. "WallAlign_%46104728" gives "WallAlign".
                    if (!item.Name.Contains("%"))
                    {
                        // The message box below is shown once for each button whose key is bound,
                        // so a menu with several keyed buttons shows it several times during
                        // CreateMenu.
                        bool isdone = item.SetShortCut(value);
                    }
                    else
                    {
                        //将ribbon组件名称中唯一性标识自动(用%符号包裹 _%...%)截取去除
                        int lenout = item.Name.IndexOf("_%");
                        // If the name contains "%" but not "_%", IndexOf gives -1 and Substring
                        // throws; the catch then shows the exception message.
                        string newRibbonCtrName = item.Name.Substring(0, lenout);
                        bool isdone = item.SetShortCut(value);
                    }

                    MessageBox.Show("快捷键已经设置成功 ！,如果键盘按下快捷键没有作用,则需要 ；" + "\n\n" + "请Revit软件重启后再尝试 ！", "GKM快捷设置提示");
                }
            }
            catch (Exception ex)
            {
                // Errors end up in a message box, so one button's failure does not stop the rest
                // of the menu.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 设置F1调用的帮助网址
        /// </summary>
        /// <param name="btn"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SetHelpURL(Autodesk.Revit.UI.RibbonButton btn)
        {
            // Every button gets the same address, taken from the instance field mHelpURLTipSC. A
            // null field returns null and leaves the button alone. An empty one returns the empty
            // string and sets no help.
            string value = btn.Name;
            if (mHelpURLTipSC == null)
            {
                return null;
            }
            else
            {
                try
                {
                    ContextualHelp ch = null;
                    bool chFlag;
                    string HelpURL = mHelpURLTipSC;
                    if (!string.IsNullOrEmpty(HelpURL))
                    {
                        chFlag = true;
                        // ContextualHelpType.Url makes F1 on the button open the given address.
                        ch = new ContextualHelp(ContextualHelpType.Url, HelpURL);
                    }
                    else
                    {
                        chFlag = false;
                    }

                    if (chFlag)
                    {
                        btn.SetContextualHelp(ch);
                    }

                    // The address is returned whether or not it was applied, so an empty field
                    // returns the empty string.
                    return HelpURL;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// 设置Ribbon组件的一些属性
        /// 图片，快捷键，帮助网址
        /// </summary>
        /// <param name="item"></param>
        /// <param name="itemNode"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetRibbonItemInfo(Autodesk.Revit.UI.RibbonItem item, XElement itemNode)
        {
            // Only PushButton nodes, and the Item nodes a panel holds as push buttons, are handled;
            // other types pass through unchanged.
            RibbonMenuItemType type =
                (RibbonMenuItemType)Enum.Parse(typeof(RibbonMenuItemType), itemNode.Name.ToString());

            if (type == RibbonMenuItemType.PushButton || type == RibbonMenuItemType.Item)
            {
                string key = $"{itemNode.Attribute("Name").Value}{"_%"}{itemNode.GetHashCode()}";
                //图片设置
                if (itemNode.Element("Image") != null && itemNode.Element("LargeImage") != null)
                {
                    //先设置小图片
                    SetImage(item, "Image", itemNode.Element("Image"), itemNode.Element("Image").Value);
                    //在分别设置大图片
                    SetImage(item, "LargeImage", itemNode.Element("LargeImage"), itemNode.Element("LargeImage").Value);
                }

                //快捷键设置
                if (string.Equals(m_RevitRunVersion,
                        "2019") !=
                    true) //由于NorviRen2019不支持快捷键设置
                {
                    // A null m_RevitRunVersion counts as not 2019. A key is applied only outside
                    // 2019, with useShortcut on and a non-empty Key element.
                    if (itemNode.Element("Key") != null)
                    {
                        // Outside 2019, a key is applied only when the Key element's text is
                        // non-empty and useShortcut is on.
                        string imgLocation = itemNode.Element("Key").Value;
                        bool isShowIcon = !string.IsNullOrEmpty(imgLocation);
                        if (isShowIcon)
                        {
                            if (useShortcut)
                            {
                                // Items reaching here were added from PushButtonData, so the added
                                // item is a PushButton and the cast to RibbonButton holds.
                                SetShortCut((Autodesk.Revit.UI.RibbonButton)item, itemNode.Element("Key").Value);
                            }
                        }
                    }
                }

                //帮助网址
                if (itemNode.Element("HelpURL") != null)
                {
                    try
                    {
                        // The element only has to be present and non-empty. The address actually
                        // applied comes from mHelpURLTipSC through SetHelpURL, not from this
                        // element.
                        bool isShowIcon = !string.IsNullOrEmpty(itemNode.Element("HelpURL").Value);
                        if (isShowIcon)
                        {
                            string helpUrl = SetHelpURL((Autodesk.Revit.UI.RibbonButton)item);
                            SetText(item, "HelpURL", helpUrl);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                //菜单文字描述,菜单项显示的文字可能需要(主菜单汉化)功能
                if (itemNode.Element("ItemText") != null)
                {
                    // The text shown comes from the ItemText element's value2019 attribute, not
                    // from its inner text.
                    bool isShowIcon = !string.IsNullOrEmpty(itemNode.Element("ItemText").Value);
                    if (isShowIcon)
                    {
                        SetText(item, "ItemText", itemNode.Element("ItemText"));
                    }
                }
            }
        }

        #region 快捷键管理器
        /// <summary>
        /// Stops only while listening, so a second call does nothing.
        /// </summary>
        public void StopShortCut()
        {
            if (ComponentManager.Ribbon.Shortcuts.IsListening)
            {
                ComponentManager.Ribbon.Shortcuts.StopListening();
            }
        }

        public void StartShortCut()
        {
            // Calls StartListening without checking IsListening first.
            ComponentManager.Ribbon.Shortcuts.StartListening();
        }
        #endregion
    }
}
