/*
 * Builds Revit ribbon tabs, panels and items from an XML menu tree held in m_xdoc, and toggles key
 * tips across the whole ribbon. A constructor stores the application object, the add-in DLL path
 * and the image folders. A public CreateMenu overload may first move named tabs; the private
 * CreateMenu then walks the XML and sends each item element to CreateItem. CreateItem builds
 * RibbonItemData through CreateRibbonItemData, adds it to a panel, and fills children such as
 * pull-down buttons, split buttons, combo box members, radio groups and stacks. The names of
 * created tabs and panels are returned as a list. StartShortCut builds the menu and sets key tips,
 * and StopShortCut clears them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using Autodesk.Revit.UI;
using System.IO;
using Autodesk.Revit.UI.Events;
using System.Xml.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace CalreRen
{
    // 注意： XML 文件保存时的编码格式对读取生成超级链接影响很大，如果编码格式与当前系统编码格式不同将会无法识别，
    //        例如操作系统是英文系统而 XML 文件编码格式为中文编码格式时，用该工具无法生成超级链接
    public partial class RibbonMenu
    {
        /// <summary>
        /// The signature matches a handler for Revit's ComboBox.CurrentChanged, taking
        /// ComboBoxCurrentChangedEventArgs.
        /// </summary>
        public delegate void RibbonComBoxItemCHangedHandler(object sender, ComboBoxCurrentChangedEventArgs args);

        /// <summary>
        /// Same shape, for a TextBox whose Enter key is pressed, taking
        /// TextBoxEnterPressedEventArgs.
        /// </summary>
        public delegate void RibbonTextBoxKeyPressHandler(object sender, TextBoxEnterPressedEventArgs args);

        /// <summary>
        /// Assembly path given to every PushButtonData and ToggleButtonData, so each Location
        /// attribute must name a command class inside that DLL.
        /// </summary>
        private string m_DllPath;
        /// <summary>
        /// Folder for button and combo box images; a constructor throws before returning if
        /// IsValidPath rejects it.
        /// </summary>
        private string m_ImagePath;
        /// <summary>
        /// Null unless a valid tool-tip image folder was supplied; SetRibbonItemInfo then falls
        /// back to m_ImagePath.
        /// </summary>
        private string m_ToolTipImagePath;
        private string m_ToolTipVideoPath;
        private string m_XmlFilePath;
        private string m_RevitRunVersion;
        /// <summary>
        /// True between StartShortCut and StopShortCut, and keeps StartShortCut from running its
        /// setup twice.
        /// </summary>
        private bool useShortcut;

        /// <summary>
        /// Typed as object so that either a UIControlledApplication or a UIApplication fits;
        /// CreateMenu calls CreateRibbonTab on it dynamically, and both types provide that method.
        /// </summary>
        private object m_uiconapp;

        /// <summary>
        /// XML menu tree read by the private CreateMenu: the root holds RibbonTab elements, which
        /// hold RibbonPanel elements and items.
        /// </summary>
        private XDocument m_xdoc;

        // 构造函数：获取菜单所在 xml 文件路径、dll 路径、图片路径，以及提示图片与提示视频文件路径
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RibbonMenu(UIControlledApplication application, string xmlfilepath, string dllpath,
            string imagepath, string tooltipimagepath = "", string tooltipvideopath = "")
        {
            m_uiconapp = application;
            m_XmlFilePath = xmlfilepath;
            m_DllPath = dllpath;
            // If IsValidPath rejects the image folder, construction fails with
            // FileNotFoundException before the image path is stored.
            var isvalidpath = IsValidPath(imagepath);
            if (!isvalidpath)
            {
                throw new FileNotFoundException();
            }
            m_ImagePath = imagepath;
            // The optional tool-tip folders are kept only when IsValidPath accepts them; otherwise
            // the fields stay null.
            if (IsValidPath(tooltipimagepath))
            {
                m_ToolTipImagePath = tooltipimagepath;
            }
            if (IsValidPath(tooltipvideopath))
            {
                m_ToolTipVideoPath = tooltipvideopath;
            }
        }

        /// <summary>
        /// Same setup as the UIControlledApplication constructor, taking a running UIApplication
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RibbonMenu(UIApplication application, string xmlfilepath, string dllpath,
            string imagepath, string tooltipimagepath = "", string tooltipvideopath = "")
        {
            m_uiconapp = application;
            m_XmlFilePath = xmlfilepath;
            m_DllPath = dllpath;
            var isvalidpath = IsValidPath(imagepath);
            if (!isvalidpath)
            {
                throw new FileNotFoundException();
            }
            m_ImagePath = imagepath;
            if (IsValidPath(tooltipimagepath))
            {
                m_ToolTipImagePath = tooltipimagepath;
            }
            if (IsValidPath(tooltipvideopath))
            {
                m_ToolTipVideoPath = tooltipvideopath;
            }
        }

        // 基于 RibbonPanel 的 Title 按顺序统一向某个选项卡后面添加面板如果
        // 如果启用该功能那么将在通过 Title 找到的选项卡后面紧挨着添加面板，否则默认在已有的其他选项卡后添加
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> CreateMenu(string[] strAfterTabNames = null)
        {
            var listRestomthipathTab = new List<string>();
            //是否创建在特定位置
            var creatAfterTabName = SetRibbonTabAfterTabNames(out listRestomthipathTab);
            // Tabs are moved only when SetRibbonTabAfterTabNames reports true and tab names were
            // given.
            if (creatAfterTabName && strAfterTabNames != null)
            {
                var ribons = Autodesk.Windows.ComponentManager.Ribbon.Tabs;
                foreach (var tabName in strAfterTabNames)
                {
                    // The destination is looked up before the tab is created. If no tab had that
                    // title yet, desTab is null, IndexOf returns -1, and the new tab is inserted
                    // at index 0.
                    var desTab = ribons.FirstOrDefault(t => t.Title.Equals(tabName));
                    ((dynamic) m_uiconapp).CreateRibbonTab(tabName);
                    var movingTab = ribons.FirstOrDefault(t => t.Title.Equals(tabName));
                    ribons.Remove(movingTab);
                    // The index is taken after the removal, so it refers to the shortened
                    // collection that the tab is inserted back into.
                    var dex = ribons.IndexOf(desTab);
                    ribons.Insert(dex + 1, movingTab);
                }
            }
            //是否是树形创建
            if (listRestomthipathTab.Count > 1)
            {
                // When SetRibbonTabAfterTabNames produced more than one entry, that list is
                // returned as is and the XML is not walked.
                return listRestomthipathTab;
            }
            // Otherwise the names created from the XML are appended after whatever
            // SetRibbonTabAfterTabNames returned, which is none or one entry.
            listRestomthipathTab.AddRange(CreateMenu());
            return listRestomthipathTab;
        }

        //启动快捷键，创建菜单
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> CreateMenu(bool bShortCut, string[] strAfterTabNames = null)
        {
            // Repeats the steps of the overload above. StartShortCut calls it with true and no tab
            // names, so no tabs are moved.
            var listRestomthipathTab = new List<string>();
            //是否创建在特定位置
            var creatAfterTabName = SetRibbonTabAfterTabNames(out listRestomthipathTab);
            if (creatAfterTabName && strAfterTabNames != null)
            {
                var ribons = Autodesk.Windows.ComponentManager.Ribbon.Tabs;
                foreach (var tabName in strAfterTabNames)
                {
                    var desTab = ribons.FirstOrDefault(t => t.Title.Equals(tabName));
                    ((dynamic) m_uiconapp).CreateRibbonTab(tabName);
                    var movingTab = ribons.FirstOrDefault(t => t.Title.Equals(tabName));
                    ribons.Remove(movingTab);
                    var dex = ribons.IndexOf(desTab);
                    ribons.Insert(dex + 1, movingTab);
                }
            }
            //是否是树形创建
            if (listRestomthipathTab.Count > 1)
            {
                return listRestomthipathTab;
            }
            listRestomthipathTab.AddRange(CreateMenu());
            return listRestomthipathTab;
        }

        // 创建菜单
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> CreateMenu()
        {
            // Collects each panel name and tab or panel attribute value reached below, in creation
            // order.
            var result = new List<string>();
            //通过原有的Ribbon是否有创建该面板
            foreach (
                var xPanelNode in
                    m_xdoc.Root.Elements("RibbonTab")
                        .Elements("RibbonPanel")
                        .Where(n => n.Parent.Name == "RibbonTab")) //一次获取一个RibbonPanel节点
            {
                // 按panel 的 Title 点击创建该面板相应的功能窗口
                if (xPanelNode.Attributes("Title").FirstOrDefault() != null &&
                    xPanelNode.Attributes("Title").FirstOrDefault().Value.Contains("refferPanel"))
                {
                    // First pass: a RibbonPanel directly under any RibbonTab whose Title contains
                    // refferPanel is resolved by GetRibbonPanel from the panel element alone, and
                    // its child items are created on it.
                    var panel = GetRibbonPanel(xPanelNode);
                    if (panel != null)
                    {
                        result.Add(panel.Name);
                    }
                    foreach (var xItemNode in xPanelNode.Elements()) //一次获取一个RibbonItem节点
                    {
                        // Items, CommandParameters and Images children hold data for their parent
                        // rather than ribbon items, so they are skipped here and in the loops
                        // below.
                        if (xItemNode.Name != "Items" && xItemNode.Name != "CommandParameters" &&
                            xItemNode.Name != "Images")
                        {
                            CreateItem(panel, xItemNode);
                        }
                    }
                }
            }
            //通过原有的Ribbon是否有创建该面板
            foreach (
                var xTabNode in
                    m_xdoc.Root.Elements("RibbonTab").Where(n => n.Elements("RibbonPanel").Count() != 0))
            {
                // Second pass: a RibbonTab that has at least one RibbonPanel and whose Name
                // attribute contains refferTab.
                if (xTabNode.Attributes("Name").FirstOrDefault() != null &&
                    xTabNode.Attributes("Name").FirstOrDefault().Value.Contains("refferTab"))
                {
                    if (xTabNode.Name != "RibbonTab")
                    {
                        continue;
                    }
                    // Records the value of the element's first attribute in document order,
                    // whatever that attribute is called.
                    result.Add(xTabNode.FirstAttribute.Value);
                    foreach (var xPanelNode in xTabNode.Elements("RibbonPanel")) //一次获取一个RibbonPanel节点
                    {
                        var panel = GetRibbonPanel(xTabNode, xPanelNode);
                        if (panel != null)
                        {
                            result.Add(xPanelNode.FirstAttribute.Value);
                        }
                        foreach (var xItemNode in xPanelNode.Elements()) //一次获取一个RibbonItem节点
                        {
                            if (xItemNode.Name != "Items" && xItemNode.Name != "CommandParameters" &&
                                xItemNode.Name != "Images")
                            {
                                CreateItem(panel, xItemNode);
                            }
                        }
                    }
                    // RibbonItem and RibbonPulldownButton elements placed directly under the tab
                    // are handled like panels: GetRibbonPanel resolves one for each, and their
                    // children become its items.
                    foreach (
                        var xPanelNode in
                            xTabNode.Elements()
                                .Where(n => n.Name == "RibbonItem" || n.Name == "RibbonPulldownButton")
                                .Where(n => n.Parent.Name == "RibbonTab"))
                    {
                        // 获取xml文件中定义的 RibbonTab 名称对应的 RibbonTab
                        var panel = GetRibbonPanel(xTabNode, xPanelNode);
                        if (panel != null)
                        {
                            result.Add(xPanelNode.FirstAttribute.Value);
                        }
                        foreach (var xItemNode in xPanelNode.Elements()) //一次获取一个RibbonItem节点
                        {
                            if (xItemNode.Name != "Items" && xItemNode.Name != "CommandParameters" &&
                                xItemNode.Name != "Images")
                            {
                                CreateItem(panel, xItemNode);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Dispatches one item element by its XmlHelpper type. The data is built by
        /// CreateRibbonItemData and added to the panel, and for container types the returned item
        /// is then filled from the element's children. InvalidItem and Separator add nothing, and
        /// Stack is handed whole to FillStack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateItem(RibbonPanel panel, XElement itemNode)
        {
            switch (XmlHelpper.GetElementType(itemNode))
            {
                case RibbonMenuItemType.InvalidItem:
                    return;
                case RibbonMenuItemType.PushButton:
                    // 创建 PushButton
                    panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.PushButton, itemNode));
                    break;
                case RibbonMenuItemType.LinkButton:
                    // 创建 LinkButton
                    panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.LinkButton, itemNode));
                    break;
                case RibbonMenuItemType.PulldownButton:
                    // 创建 PulldownButton 并向其窗口中添加按钮
                    var pulldownButton =
                        panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.PulldownButton,
                            itemNode)) as PulldownButton;
                    FillPulldownButton(pulldownButton, itemNode);
                    break;
                // A split button is created only when the element carries a DataClassName
                // attribute; otherwise the element is ignored.
                case RibbonMenuItemType.SplitButton:
                    //创建 SplitButton(功能按钮加图片下拉菜单组合) 并添加它的子按钮
                    if (null != itemNode.Attributes("DataClassName").FirstOrDefault())
                    {
                        var splitButton =
                            panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.SplitButton, itemNode)) as
                                SplitButton;
                        FillSplitButton(splitButton, itemNode);
                    }
                    break;
                case RibbonMenuItemType.Separator:
                    break;
                case RibbonMenuItemType.ComboBox:
                    // 创建 ComboBox 并向其子节点中创建 RibbonMember
                    var comboBox =
                        panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.ComboBox, itemNode)) as ComboBox;
                    FillComboBox(comboBox, itemNode);
                    break;
                case RibbonMenuItemType.TextBox:
                    // 创建 TextBox
                    panel.AddItem(CreateRibbonItemData(RibbonMenuItemType.TextBox, itemNode));
                    break;
                case RibbonMenuItemType.RadioButtonGroup:
                    // 创建 RadioButtonGroup 并创建它的相应子节点中创建 ToggleButton
                    var radioButtonGroup =
                        panel.AddItem(
                            CreateRibbonItemData(RibbonMenuItemType.RadioButtonGroup, itemNode)) as RadioButtonGroup;
                    FillRadioButtonGroup(radioButtonGroup, itemNode);
                    break;
                case RibbonMenuItemType.Stack:
                {
                    FillStack(panel, itemNode);
                    break;
                }
            }
        }

        /// <summary>
        /// Resolves the element's type first, for callers such as FillStack that have not done so
        /// yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RibbonItemData CreateRibbonItemData(XElement itemNode)
        {
            var type = XmlHelpper.GetElementType(itemNode);
            var item = CreateRibbonItemData(type, itemNode);
            return item;
        }

        /// <summary>
        /// Maps an element to the matching Revit item data. Each attribute read here must be
        /// present: a missing Name, Text, Location or ToolTip makes FirstOrDefault return null, and
        /// the .Value access throws NullReferenceException. Separator, InvalidItem and unknown
        /// types yield null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RibbonItemData CreateRibbonItemData(RibbonMenuItemType type, XElement itemNode)
        {
            RibbonItemData item = null;
            switch (type)
            {
                case RibbonMenuItemType.InvalidItem:
                    return null;
                case RibbonMenuItemType.PushButton:
                    // Name is the button's internal name, Text its caption, and Location the
                    // command class in m_DllPath.
                    item = new PushButtonData(itemNode.Attributes("Name").FirstOrDefault().Value,
                        itemNode.Attributes("Text").FirstOrDefault().Value,
                        m_DllPath, itemNode.Attributes("Location").FirstOrDefault().Value)
                    {ToolTip = itemNode.Attributes("ToolTip").FirstOrDefault().Value};
                    break;
                case RibbonMenuItemType.LinkButton:
                    // Every link button is named after its text and gets the CalreRen.RevitHyperlink
                    // command. The required URL attribute is carried only in the tooltip text.
                    item = new PushButtonData("HyperlinkButton_" + itemNode.Attributes("Text").FirstOrDefault().Value, itemNode.Attributes("Text").FirstOrDefault().Value,
                        m_DllPath,
                        "CalreRen.RevitHyperlink")
                    {ToolTip = " URL = " + itemNode.Attributes("URL").FirstOrDefault().Value + "。"};
                    break;
                case RibbonMenuItemType.PulldownButton:
                    item = new PulldownButtonData(itemNode.Attributes("Name").FirstOrDefault().Value,
                        itemNode.Attributes("Text").FirstOrDefault().Value);
                    break;
                case RibbonMenuItemType.SplitButton:
                    item = new SplitButtonData(itemNode.Attributes("Name").FirstOrDefault().Value,
                        itemNode.Attributes("Text").FirstOrDefault().Value);
                    break;
                case RibbonMenuItemType.Separator:
                    break;
                case RibbonMenuItemType.ComboBox:
                    // ComboBox, TextBox and RadioButtonGroup data need only the Name attribute;
                    // their contents are added after the item exists on the panel.
                    item = new ComboBoxData(itemNode.Attributes("Name").FirstOrDefault().Value);
                    break;
                case RibbonMenuItemType.TextBox:
                    item = new TextBoxData(itemNode.Attributes("Name").FirstOrDefault().Value);
                    break;
                case RibbonMenuItemType.RadioButtonGroup:
                    item = new RadioButtonGroupData(itemNode.Attributes("Name").FirstOrDefault().Value);
                    break;
                default:
                    item = null;
                    break;
            }
            return item;
        }

        // 初始化 ComboBox 的成员
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillComboBox(ComboBox comboBox, XElement itemNode)
        {
            // Every child whose type is not InvalidItem becomes a member. Each such child must
            // have a Text attribute and an Images child, or the query throws.
            if (itemNode.HasElements)
            {
                var members = itemNode.Elements();
                foreach (var memberData in from xMemberNode in members
                    where XmlHelpper.GetElementType(xMemberNode) != RibbonMenuItemType.InvalidItem
                    let xImageNode = xMemberNode.Elements("Images").FirstOrDefault()
                    select new ComboBoxMemberData(itemNode.Name + "_" + (xMemberNode.Attributes("Text").FirstOrDefault()).Value,
                        xMemberNode.Attributes("Text").FirstOrDefault().Value)
                    {
                        // The member name joins the combo box element's tag name with the member
                        // text, so a RibbonComboBox with member Text Wall gives
                        // RibbonComboBox_Wall. The image keeps the text before the first dot and
                        // appends .ico: with m_ImagePath img, Images wall.png loads img\wall.ico,
                        // and a.b.png loads img\a.ico.
                        Image =
                            new BitmapImage(
                            new System.Uri( m_ImagePath + "\\" + xImageNode.Value.Split('.')[0] + ".ico"))
                    })
                {
                    
                    comboBox.AddItem(memberData);
                   
                }
                // The handler is subscribed after all members are added, using a contentChanged
                // object bound to this combo box, once per call.
                comboBox.CurrentChanged += new contentChanged(comboBox).Show;
            }
        }

        // 初始化 PulldownButton 的按钮
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillPulldownButton(PulldownButton pulldownButton, XElement itemNode)
        {
            // Only RibbonButton children become pull-down members; other child elements are
            // ignored.
            var buttonNodes = itemNode.Elements("RibbonButton");
            foreach (var btnNode in buttonNodes)
            {
                // The item data is always built as a PushButton, whatever XmlHelpper would report
                // for the node.
                var member = pulldownButton.AddPushButton(CreateRibbonItemData(RibbonMenuItemType.PushButton, btnNode) as PushButtonData) as
                    PushButton;
                // 如果菜单树XmL存在 RibbonButton 节点因为 PulldownButton 的子按钮不支持 Image 和 LargeImage
                // 所以只设置其 LargeImage 属性，忽略其 Image 属性
                if (btnNode.Elements("Image").FirstOrDefault() != null)
                {
                    SetImage(member, "LargeImage", btnNode.Elements("Image").FirstOrDefault(), m_ImagePath);
                }
                if (btnNode.Elements("LargeImage").FirstOrDefault() != null)
                {
                    // Both the Image and LargeImage nodes target the LargeImage property, so when
                    // both are present the LargeImage node, applied last, wins.
                    SetImage(member, "LargeImage", btnNode.Elements("LargeImage").FirstOrDefault(), m_ImagePath);
                }
                // A CommandText attribute is used as the URL for the button's contextual help.
                var dcmdNode = btnNode.Attributes("CommandText").FirstOrDefault();
                if (dcmdNode != null)
                    member.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, dcmdNode.Value));
            }
        }

        // 初始化 SplitButton 的按钮
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillSplitButton(SplitButton splitButton, XElement itemNode)
        {
            // Children with other names, and RibbonButton children of type InvalidItem, are
            // skipped. The members get no images here.
            if (itemNode.HasElements)
            {
                var buttonNodes = itemNode.Elements("RibbonButton");
                foreach (var xButtonNode in buttonNodes)
                {
                    if (XmlHelpper.GetElementType(xButtonNode) != RibbonMenuItemType.InvalidItem)
                    {
                        var buttonItemData = CreateRibbonItemData(RibbonMenuItemType.PushButton, xButtonNode);
                        splitButton.AddPushButton(buttonItemData as PushButtonData);
                    }
                }
            }
        }

        // 初始化 RadioButtonGroup 的按钮
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillRadioButtonGroup(RadioButtonGroup radioButtonGroup, XElement itemNode)
        {
            var toggleButtonNodes = itemNode.Elements("RibbonToggleButton");
            foreach (var xButtonNode in toggleButtonNodes)
            {
                if (XmlHelpper.GetElementType(xButtonNode) != RibbonMenuItemType.InvalidItem)
                {
                    // Each toggle button needs Name, Text and Location attributes, where Location
                    // is the command class in m_DllPath.
                    var toggleItemData = new ToggleButtonData(xButtonNode.Attributes("Name").FirstOrDefault().Value,
                        xButtonNode.Attributes("Text").FirstOrDefault().Value,
                        m_DllPath, xButtonNode.Attributes("Location").FirstOrDefault().Value);
                    var toggleButton = radioButtonGroup.AddItem(toggleItemData as ToggleButtonData);
                    // The tool tip, long description, tool-tip image, AltId and help URL are then
                    // applied from the node's attributes.
                    SetRibbonItemInfo(toggleButton, xButtonNode);
                }
            }
        }

        /// <summary>
        /// Collects child item data and adds it to the panel as stacked items, three per stack,
        /// with any remaining one or two items added at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillStack(RibbonPanel panel, XElement itemNode)
        {
            // itemDatas and itemNodes are kept in step, so index i of the items Revit returns maps
            // back to the XML element that must fill that item.
            var itemDatas = new List<RibbonItemData>();
            var itemNodes = new List<XElement>();
            var children = itemNode.Elements();
            IList<RibbonItem> ribbonItems = null;
            // count tracks how many items wait in the current stack, and resets to 0 after each
            // group of three.
            var count = 0;
            foreach (var child in children)
            {
                var childType = XmlHelpper.GetElementType(child);
                RibbonItemData childData = null;
                // Only PushButton, PulldownButton, SplitButton, ComboBox and TextBox children
                // count; any other child leaves childData null and is skipped.
                switch (childType)
                {
                    // 向 Panel 中注入单 PushButton
                    case RibbonMenuItemType.PushButton:
                        childData = CreateRibbonItemData(child);
                        count += 1;
                        break;
                    // 向 Panel 中注入 PulldownButton
                    case RibbonMenuItemType.PulldownButton:
                        childData = CreateRibbonItemData(RibbonMenuItemType.PulldownButton, child);
                        count += 1;
                        break;
                    // 向 Panel 中注入 SplitButton
                    case RibbonMenuItemType.SplitButton:
                        childData = CreateRibbonItemData(RibbonMenuItemType.SplitButton, child);
                        count += 1;
                        break;
                    // 向 Panel 中注入单 ComboBox
                    case RibbonMenuItemType.ComboBox:
                        childData = CreateRibbonItemData(RibbonMenuItemType.ComboBox, child);
                        count += 1;
                        break;
                    // 向 Panel 中注入单 TextBox
                    case RibbonMenuItemType.TextBox:
                        childData = CreateRibbonItemData(RibbonMenuItemType.TextBox, child);
                        count += 1;
                        break;
                }
                if (childData == null)
                {
                    continue;
                }
                itemNodes.Add(child);
                if (count <= 2)
                {
                    itemDatas.Add(childData);
                }
                else
                {
                    itemDatas.Add(childData);
                    // Worked case: with five push-button children, a stack of three is added when
                    // the third arrives, and the fourth and fifth are stacked as a pair after the
                    // loop. With four children, a stack of three is added, followed by one single
                    // AddItem.
                    ribbonItems = panel.AddStackedItems(itemDatas[0], itemDatas[1], itemDatas[2]);
                    // Pull-down, split and combo box contents can only be added to the live items
                    // Revit returns, so they are filled after AddStackedItems.
                    for (var i = 0; i < ribbonItems.Count; i++)
                    {
                        if (itemNodes[i].Name == "RibbonPulldownButton")
                        {
                            var pulldownButton =
                                ribbonItems[i] as PulldownButton;
                            FillPulldownButton(pulldownButton, itemNodes[i]);
                        }
                        if (itemNodes[i].Name == "RibbonSplitButton")
                        {
                            var splitButton =
                                ribbonItems[i] as SplitButton;
                            FillSplitButton(splitButton, itemNodes[i]);
                        }
                        if (itemNodes[i].Name == "RibbonComboBox")
                        {
                            var comboBox =
                                ribbonItems[i] as ComboBox;
                            FillComboBox(comboBox, itemNodes[i]);
                        }
                    }
                    // Both lists and count are reset together, so the next stack starts again from
                    // index 0.
                    itemDatas.Clear();
                    itemNodes.Clear();
                    count = 0;
                }
            }
            if (itemDatas.Count == 2)
            {
                ribbonItems = panel.AddStackedItems(itemDatas[0], itemDatas[1]);
            }
            else if (itemDatas.Count == 1)
            {
                ribbonItems = new List<RibbonItem> { panel.AddItem(itemDatas[0]) };
            }
            else
            {
                // Nothing is left over: either every item went into a full stack, or no child
                // qualified.
                return;
            }
            for (var i = 0; i < ribbonItems.Count; i++)
            {
                if (itemNodes[i].Name == "RibbonPulldownButton")
                {
                    FillPulldownButton(ribbonItems[i] as PulldownButton, itemNodes[i]);
                }
                if (itemNodes[i].Name == "RibbonSplitButton")
                {
                    FillSplitButton(ribbonItems[i] as SplitButton, itemNodes[i]);
                }
                if (itemNodes[i].Name == "RibbonComboBox")
                {
                    FillComboBox(ribbonItems[i] as ComboBox, itemNodes[i]);
                }
            }
        }

        // 查找按钮节点所在的 RibbonPanel 节点
        [MethodImpl(MethodImplOptions.NoInlining)]
        private XElement FindPanelNode(XElement itemNode)
        {
            // Climbs through parents until it reaches a RibbonPanel element. An element that is
            // itself a RibbonPanel is returned unchanged, and null comes back when no ancestor is
            // a RibbonPanel.
            while (itemNode.Name != "RibbonPanel")
            {
                itemNode = itemNode.Parent;
                if (itemNode == null)
                    return null;
            }
            return itemNode;
        }

        /// <summary>
        /// True only for a RibbonPanel element whose Name attribute contains one of the strings in
        /// RibbonHelpper.HiddenNameArray; any other element, or an empty array, gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCreatRibbon(XElement xElement)
        {
            var strs = RibbonHelpper.HiddenNameArray;
            for (var j = 0; j < strs.Length; j++)
            {
                if (xElement.Name != "RibbonPanel")
                {
                    continue;
                }
                if (xElement.Attributes("Name").FirstOrDefault() != null)
                {
                    if (xElement.Attributes("Name").FirstOrDefault().Value.Contains(strs[j]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// property names the target, Image or LargeImage, and is looked up by reflection, so an
        /// item type without it is left untouched. The file path is imgLocation, a backslash, the
        /// node text up to its first dot, and .ico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetImage(RibbonItem item, string property, XElement imageNode, string imgLocation)
        {
            // 图片格式有 Image 和 LargeImage 两种
            var propertyInfo = item.GetType().GetProperty(property);
            if (propertyInfo == null)
                return;
            if (XmlHelpper.IsImageValid(imageNode))
            {
                var image = new BitmapImage(new System.Uri( imgLocation + "\\" + imageNode.Value.Split('.')[0] + ".ico"));
                var executingAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;
                propertyInfo.SetValue(item, image, null);
            }
        }

        // 根据 Xml 设置 RibbonItem 的 Text 属性
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetText(RibbonItem item, string property, XElement textNode)
        {
            // The value is assigned only when the named property exists, its type has a HelpText
            // property, and XmlHelpper.IsTextValid accepts the node.
            var propertyInfo = item.GetType().GetProperty(property);
            if (propertyInfo == null)
            {
                return;
            }
            var type = propertyInfo.PropertyType;
            var helpper = type.GetProperty("HelpText");
            if (helpper == null)
            {
                return;
            }
            if (XmlHelpper.IsTextValid(textNode))
            {
                propertyInfo.SetValue(item, textNode.Value, null);
            }
        }

        // 设置 RibbonItem 子属性
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRibbonItemInfo(RibbonItem item, XElement itemNode)
        {
            // Each attribute is optional; a missing one leaves that setting as it was.
            var tooltipNode = itemNode.Attributes("ToolTip").FirstOrDefault();
            if (tooltipNode != null)
            {
                item.ToolTip = tooltipNode.Value;
            }
            var ltooltipNode = itemNode.Attributes("LongDescription").FirstOrDefault();
            if (ltooltipNode != null)
            {
                item.LongDescription = ltooltipNode.Value;
            }
            var ltooltipImageNode = itemNode.Attributes("ToolTipImage").FirstOrDefault();
            if (ltooltipImageNode != null)
            {
                if (XmlHelpper.IsImageValid(ltooltipImageNode))
                {
                    // Tool-tip images come from m_ToolTipImagePath when the constructor accepted
                    // one, and otherwise from m_ImagePath, with the same dot-and-.ico naming as
                    // SetImage.
                    if (string.IsNullOrEmpty(m_ToolTipImagePath))
                    {
                        item.ToolTipImage =
                            new BitmapImage(new System.Uri(m_ImagePath + "\\" +ltooltipImageNode.Value.Split('.')[0] + ".ico"));
                    }
                    else
                    {
                        item.ToolTipImage =
                            new BitmapImage(new System.Uri(m_ToolTipImagePath + "\\" + ltooltipImageNode.Value.Split('.')[0] + ".ico"));
                    }
                }
            }
            // A non-empty AltId replaces the Id of the native Autodesk.Windows RibbonButton behind
            // a PushButton, and RibbonItemHelper.SetShortCut binds shortcuts to that Id.
            var laltidnode = itemNode.Attributes("AltId").FirstOrDefault();
            if (laltidnode != null)
            {
                if (!string.IsNullOrEmpty(laltidnode.Value))
                {
                    var pushbutton = item as PushButton;
                    if (pushbutton != null)
                    {
                        if (pushbutton.GetItem() is Autodesk.Windows.RibbonButton)
                        {
                            var abutton = pushbutton.GetItem() as Autodesk.Windows.RibbonButton;
                            if (abutton != null)
                            {
                                abutton.Id = laltidnode.Value;
                            }
                        }
                    }
                }
            }
            var dcmdNode = itemNode.Attributes("CommandText").FirstOrDefault();
            if (dcmdNode != null)
                item.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, dcmdNode.Value));
        }

      
        public event RibbonTextBoxKeyPressHandler RibbonTextBoxKeyPressEvent;
        public event RibbonComBoxItemCHangedHandler RibbonComboItemChangedEvent;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopShortCut()
        {
            // Clearing the flag first lets a later StartShortCut run its full setup again.
            useShortcut = false;
            foreach (var vTab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
            {
                vTab.KeyTip = string.Empty;
                foreach (var vPanel in vTab.Panels)
                {
                    vPanel.KeyTip = string.Empty;
                    // Only RibbonButton items directly in each panel's Source.Items are reached;
                    // other item types keep their key tips.
                    foreach (var vRibbonItem in vPanel.Source.Items.OfType<Autodesk.Windows.RibbonButton>())
                    {
                        vRibbonItem.KeyTip = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing if already started. Otherwise it builds the menu from the XML through
        /// CreateMenu(true) with no tab names, then gives every tab, every panel and each top-level
        /// RibbonButton in a panel the same fixed KeyTip string. Each call after StopShortCut
        /// builds the menu again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartShortCut()
        {
            //如果已经创建
            if (useShortcut)
            {
                return;
            }
            //创建菜单
            CreateMenu(true);
            useShortcut = true;
            // Walks all tabs of the whole ribbon, not only those this menu created.
            foreach (var vTab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
            {
                vTab.KeyTip = "........";
                foreach (var vPanel in vTab.Panels)
                {
                    vPanel.KeyTip = "........";
                    foreach (var vRibbonItem in vPanel.Source.Items.OfType<Autodesk.Windows.RibbonButton>())
                    {
                        vRibbonItem.KeyTip = "........";
                    }
                }
            }
           
        }
    }
}
