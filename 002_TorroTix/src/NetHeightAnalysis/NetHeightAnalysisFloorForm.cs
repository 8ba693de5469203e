/*
 * A modal form runs the clearance analysis on the picks the command hands in, then shows the
 * result and exports it. Analysis builds an OR filter from the checked category nodes and collects
 * matching elements from the host or from link documents. It seeds mapFloorIdToALLElementId with
 * one group per floor and passes each element through SingleWorkBounsAnalysisData with the level,
 * the active 3D view, the host families and the height limit. PaintEleGrid then fills the grid
 * from those groups. The same dictionary goes to the report writer and the screenshot handler on
 * export, so a new analysis replaces what they see.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CalreRen;
using GalaSoft.MvvmLight;
using Newtonsoft.Json.Linq;
using SourceGrid;
using JN = Newtonsoft.Json;
using System.Xml.Linq;
using Autodesk.Revit.DB.Structure;
using GalaSoft.MvvmLight.Command;

namespace NetHeightAnalysis
{
    public class NetHeightAnalysisFloorForm : Form
    {
        /// <summary>
        /// Win32 PostMessage is declared for posting a message to a window handle such as
        /// mainWindowHandle, which the command sets before showing the form.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
        public static extern int PostMessage(IntPtr HWnd, uint Msg, int WParam, int LParam);
        public IntPtr mainWindowHandle = IntPtr.Zero;

        #region 全局方法引用
        private Document LinkedDoc;
        /// <summary>
        /// Transform of the last link instance visited by a level-based linked run. Export
        /// substitutes the identity while it is null.
        /// </summary>
        private Transform trasf;
        /// <summary>
        /// Rebuilt from the checked tree nodes at the start of each analysis.
        /// </summary>
        List<ElementFilter> CatFilterList = new List<ElementFilter>();

        public ExternalEvent exevent { get; set; }

        /// <summary>
        /// References picked in the command; their type decides which analysis branch runs.
        /// </summary>
        IList<Reference> refs = new List<Reference>();
        /// <summary>
        /// Maps the level names gathered on Load to their Level. Dictionary.Add throws when two
        /// gathered levels share a name, for example the same level name in two linked documents.
        /// </summary>
        Dictionary<string, Level> mapNameToLevel = new Dictionary<string, Level>();
        /// <summary>
        /// Result of the last analysis, keyed by floor id; each group's list starts with the floor
        /// itself. It is cleared at the start of every run that gets past reading the height.
        /// </summary>
        Dictionary<ElementId, List<EleInfo>> mapFloorIdToALLElementId = new Dictionary<ElementId, List<EleInfo>>();
        /// <summary>
        /// Link instances resolved from the picks when the document reports IsLinked; null
        /// otherwise.
        /// </summary>
        public List<RevitLinkInstance> rvtInsList;
        Dictionary<string, ElementFilter> mapToCategoryFilter = new Dictionary<string, ElementFilter>();
        /// <summary>
        /// Set only by a level-based run. A floor-based run reuses the previous value, which stays
        /// null until a level run finds a host level with the chosen name.
        /// </summary>
        public Level level;
        /// <summary>
        /// Clearance limit read from the height box, or 2.5 when the text does not parse.
        /// </summary>
        public double UseHeight;
        public List<ElementId> EleIds;
        /// <summary>
        /// Host levels, read on Load and used to resolve the combo text in a level-based run.
        /// </summary>
        List<Level> levels;
        /// <summary>
        /// Every Family in the host document, passed to each element's analysis.
        /// </summary>
        private List<Element> List = new List<Element>();
        #endregion
        #region 获取revit传来的数据更新窗口
        public UIApplication uiapp;
        Document doc;
        public BLLHeightScreenShoot screeShoot;
        public ExternalEvent screeShootEvent;
        #endregion
        CalreRen.FormResultTip tip = new CalreRen.FormResultTip();
        ClickRemind remindEvent;
        /// <summary>
        /// Builds only the controls. Load needs doc and uiapp, which only the other constructor
        /// sets.
        /// </summary>
        public NetHeightAnalysisFloorForm()
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString();
            InitializeComponent();
        }
        public NetHeightAnalysisFloorForm(UIApplication app, IList<Reference> Refs)
        {
            string path = System.Reflection.Assembly.GetExecutingAssembly().GetName().ToString();
            InitializeComponent();
            doc = app.ActiveUIDocument.Document;
            UIDocument uidoc = app.ActiveUIDocument;
            this.uiapp = app;
            this.refs = Refs;

            // The category tree is drawn from the picks before the link instances are resolved.
            new BLLPaintTreeView(Refs, doc, this.treeView_selectCategory).PaintTreeView();
            // Each pick is resolved with as, so a pick that is not a link instance leaves a null
            // in the list.
            this.rvtInsList = uidoc.Document.IsLinked ? Refs.Select(a => uidoc.Document.GetElement(a) as RevitLinkInstance).ToList() : null;
        }
        #region 窗口加载
        private void NetHeightAnalysisForm_Load(object sender, EventArgs e)
        {
            remindEvent = new ClickRemind();
            // The command hands in the handler its screenshot event raises.
            screeShoot = screeShoot ?? new BLLHeightScreenShoot();
            using (var fec = new FilteredElementCollector(doc))
            {
                var q_do = uiapp.ActiveUIDocument.Document.IsLinked;
                // Levels come from the host, or from every link document when IsLinked, so in that
                // case the combo lists link levels. Distinct removes only the same Level object
                // seen twice.
                var levels = !q_do ?
                       new List<Document>() { uiapp.ActiveUIDocument.Document }
                       .SelectMany(a => a.GetLevels()).Distinct().ToList() :
                       this.rvtInsList
                       .Select(a => a.GetLinkDocument())
                       .ToList()
                       .SelectMany(a => a.GetLevels()).Distinct()
                       .ToList();
                levels.ForEach(a =>
                {
                    comboBox_level.Items.Add(a.Name);
                    mapNameToLevel.Add(a.Name, a);
                });
            };
            IList<Reference> nPickedRef = this.refs;
            // An empty pick, or any pick that is neither a Level nor in the category named "楼板",
            // shows a tip and closes the form.
            if (nPickedRef.Count == 0)
            {
                tip.Messages = "请至少选中一个标高";
                tip.isShowCancel = false;
                tip.Owner = this;
                tip.StartPosition = FormStartPosition.CenterParent;
                tip.isShowCancel = false;
                tip.ShowDialog();
                this.Close();
            }
            if (nPickedRef.Select(a => uiapp.ActiveUIDocument.Document.GetElement(a.ElementId)).Where(a => (a is Level || a.Category.Name == "楼板")==false).ToList().Count > 0)
            {
                tip.Messages = "只能选择标高";
                tip.isShowCancel = false;
                tip.Owner = this;
                tip.StartPosition = FormStartPosition.CenterParent;
                tip.isShowCancel = false;
                tip.ShowDialog();
                this.Close();
            }
            // Centres the form horizontally on the primary screen at the top edge. A 1920-wide
            // screen and an 800-wide form give x = 560.
            this.Location = new System.Drawing.Point((int)((System.Windows.SystemParameters.PrimaryScreenWidth - this.Width) / 2), 0);
            this.levels = doc.GetLevels().ToList();
            List = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().Cast<Element>().ToList();
        }

        private void textBox_userSetHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // okInc is false for backspace and '.', so those two pass the first test along with
            // the digits 0–9 (codes 48–57).
            var okInc = e.KeyChar != '\b' && e.KeyChar != '.';//允许.输入
            var t_box = sender as System.Windows.Forms.TextBox;
            if ((e.KeyChar < 48 || e.KeyChar > 57) && okInc)
                e.Handled = true;
            else if (e.KeyChar != '\b')
            {
                try
                {
                    // The text that the key would produce, appended at the end whatever the caret
                    // position, must still parse as a float. With "2.5" in the box, another '.'
                    // gives "2.5." and is rejected.
                    float.Parse(t_box.Text + e.KeyChar.ToString());
                }
                catch (Exception)
                {
                    e.Handled = true;
                }
            }
        }

        private void textBox_userSetHeight_TextChanged(object sender, EventArgs e)
        {
            var t_box = sender as System.Windows.Forms.TextBox;
            // A leading dot gets a zero in front, so pasted ".5" becomes "0.5".
            if (t_box.Text.IndexOf(".") == 0)
                t_box.Text = "0" + t_box.Text;
            if (t_box.Text.Length > 1 && t_box.Text.IndexOf("0") == 0)
                t_box.Text.Remove(1,1);
        }
        #endregion
        #region 节点选取
        private void treeView_selectCategory_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // TreeNodeSelect does its work in its constructor; the instance is not kept.
            var rtct = new TreeNodeSelect(sender, e);
        }


        private void comboBox_level_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region 窗口控件功能
        private void button_mark_Click(object sender, EventArgs e)
        {
          // GetSelectRows does its work when constructed. It receives this form, the mark event,
          // the host document and the link instances.
          var rtd= new GetSelectRows(this, false, false, exevent, doc, rvtInsList);
        }
        #endregion
        private void button_analysisLevel_Click(object sender, EventArgs e)
        {
            Analysis(false);
        }

        private void button_analysisFloor_Click(object sender, EventArgs e)
        {
            Analysis(true);
        }
        /// <summary>
        /// isFloor only decides whether level is re-read from the combo. The branch taken otherwise
        /// depends on whether the document reports IsLinked and on the type of the first pick.
        /// </summary>
        private void Analysis(bool isFloor)
        {
            string levelName = this.comboBox_level.Text;
            if(!isFloor)
            level = levels.Where(e1 => e1.Name.Equals(levelName)).FirstOrDefault();
            try
            {
                // An empty or non-numeric box, for example "abc", falls back to 2.5.
                UseHeight = double.Parse(this.textBox_userSetHeight.Text);
            }
            catch (Exception)
            {
                UseHeight = 2.5;
            }
            mapFloorIdToALLElementId.Clear();

            var doc = uiapp.ActiveUIDocument.Document;

            var floorCate = doc.Settings.Categories
                      .get_Item(BuiltInCategory.OST_Floors);
            var relicCate = doc.Settings.Categories
                .get_Item(BuiltInCategory.OST_Roofs);
            var stairCate = doc.Settings.Categories
                .get_Item(BuiltInCategory.OST_Stairs);

            var ceilCate = doc.Settings.Categories
                        .get_Item(BuiltInCategory.OST_Ceilings);
            var topFCate = doc.Settings.Categories
                        .get_Item(BuiltInCategory.OST_RoofSoffit);
            var floorCatFilter = new ElementCategoryFilter(floorCate.Id);
            var relicCatFilter = new ElementCategoryFilter(relicCate.Id);
            var stairCatFilter = new ElementCategoryFilter(stairCate.Id);
            var ceilCatFilter = new ElementCategoryFilter(ceilCate.Id);
            var topFCatFilter = new ElementCategoryFilter(topFCate.Id);

            // A tree child node contributes a filter only if its text equals one of these five
            // keys. Other nodes are ignored even when checked.
            mapToCategoryFilter["楼板"] = floorCatFilter;
            mapToCategoryFilter["屋脊"] = relicCatFilter;
            mapToCategoryFilter["楼梯"] = stairCatFilter;
            mapToCategoryFilter["天花板"] = ceilCatFilter;
            mapToCategoryFilter["屋顶底"] = topFCatFilter;

            CatFilterList.Clear();
            // Only the second tree level is read; root nodes act as groups.
            foreach (TreeNode node in this.treeView_selectCategory.Nodes)
            {
                foreach (TreeNode catChild in node.Nodes)
                {
                    ElementFilter catFilter = null;
                    mapToCategoryFilter.TryGetValue(catChild.Text, out catFilter);
                    if (catChild.Checked && catFilter != null)
                        CatFilterList.Add(catFilter);
                }
            }
            // With no category checked the run stops here and the grid keeps its previous rows.
            if (CatFilterList.Count == 0)
            {
                tip.Messages = "请至少选择一个类别";
                tip.isShowCancel = false;
                tip.Owner = this;
                tip.StartPosition = FormStartPosition.CenterParent;
                tip.ShowDialog();
                return;
            }
            // An element passes when it belongs to any checked category.
            var ctgf = new LogicalOrFilter(CatFilterList.ToList());
            // A new row controller, bound to the current link list, is added on each run.
            var rowSelect = new RowSelectEventElement(uiapp.ActiveUIDocument, rvtInsList);
            grid_ele.Controller.AddController(rowSelect);

            FilteredElementCollector feCollector;
            if (!this.doc.IsLinked)
            {
                feCollector = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(ctgf);
                List<ElementId> elementIds;
                // Without a selected level the tip is shown, and the grid is still repainted below
                // from the cleared map.
                if (comboBox_level.SelectedItem == null)
                {
                    tip.Messages = "未选择标高，请先选择标高。";
                    tip.isShowCancel = false;
                    tip.Owner = this;
                    tip.StartPosition = FormStartPosition.CenterParent;
                    tip.isShowCancel = false;
                    tip.ShowDialog();
                }
                else
                {
                    EleIds = new List<ElementId>();

                    if (feCollector.GetElementCount() > 0)
                    {
                        int count = feCollector.ToList().Count;
                        this.label_num.Text = "找到" + count + "个图元";
                        elementIds = feCollector.ToElementIds().ToList();
                        var eles = elementIds.Select(a => doc.GetElement(a));
                        foreach (Element ee in eles)
                        {
                            // Floors open a group keyed by their id. A non-floor element joins the
                            // first group that already lists an entry of its own category id, and
                            // is dropped when no group does.
                            if (ee.Category.Name == "楼板")
                            {
                                this.mapFloorIdToALLElementId.Add(
                                            ee.Id,
                                            new List<EleInfo>()
                                            {
                                        new EleInfo() {Id = ee.Id, Name=ee.Name,CateId=ee.Category.Id.IntegerValue}
                                            }
                                        );
                            }
                            else
                            {
                                var dict = this.mapFloorIdToALLElementId.FirstOrDefault(kv1 => kv1.Value.Where(kv2 => kv2.CateId == ee.Category.Id.IntegerValue).Count() > 0);
                                if (dict.Value != null)
                                    this.mapFloorIdToALLElementId[dict.Key].Add(new EleInfo() { Id = ee.Id, Name = ee.Name, CateId = ee.Category.Id.IntegerValue });
                            }
                        }
                        //同一标高升序
                        //现根据标高获取所有元素
                        var newNeedFindFloor = mapNameToLevel[this.comboBox_level.SelectedItem.ToString()];
                        // Only elements whose LevelId is the chosen level are passed to
                        // SingleWorkBounsAnalysisData.
                        var collectedFloors = feCollector.Where(
                            elem => elem.LevelId.IntegerValue
                            .Equals(newNeedFindFloor.Id.IntegerValue));
                        foreach (var ee1 in collectedFloors)
                        {
                            Element elem = ee1;
                            // The active view is cast with as, so a non-3D active view is passed
                            // as null.
                            elem.SingleWorkBounsAnalysisData(mapFloorIdToALLElementId, newNeedFindFloor, this.uiapp.ActiveUIDocument.ActiveGraphicalView as View3D, this.List, UseHeight);
                        }
                    }
                }
            }
            else
            {
                // In the linked case the host is searched for link instances, and the label
                // reports how many there are.
                feCollector = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance));
                if (comboBox_level.SelectedItem == null)
                {
                    tip.Messages = "未选择标高，请先选择标高。";
                    tip.isShowCancel = false;
                    tip.isShowCancel = false;
                    tip.Owner = this;
                    tip.StartPosition = FormStartPosition.CenterParent;
                    tip.ShowDialog();
                }
                else
                {
                    if (feCollector.GetElementCount() > 0)
                    {
                        label_num.Text = "找到" + feCollector.ToList().Count + "个图元";
                        if (doc.GetElement(this.refs.FirstOrDefault().ElementId) is Level)
                        {
                            feCollector = new FilteredElementCollector(doc)
                                                .OfClass(typeof(RevitLinkInstance));
                            // Every link instance is visited. Instances without a loaded document
                            // are skipped, and the others are searched for levels whose name
                            // equals the chosen one.
                            foreach (RevitLinkInstance instance in feCollector)
                            {
                                Transform trans = instance.GetTotalTransform();
                                this.trasf = trans;
                                Document linkedDoc = instance.GetLinkDocument();
                                if (linkedDoc != null)
                                {
                                    foreach (Level linkedDocLevel in linkedDoc.GetLevels().Where(e1 => e1.Name == levelName).ToList())
                                    {
                                        FilteredElementCollector collector = new FilteredElementCollector(linkedDoc);
                                        // Collects the elements on that level in the checked
                                        // categories, with the highest projected top first, so the
                                        // analysis visits them from top to bottom.
                                        var collectedFloors = collector.WherePasses(ctgf).WhereElementIsNotElementType()
                                         .Where(elem => elem.LevelId.IntegerValue.Equals(linkedDocLevel.Id.IntegerValue))
                                        .OrderByDescending(n => (float)n.ProjectTopZPosition())
                                        .ToList();
                                        var linkedLevelName = new List<string>();
                                        foreach (Level level in linkedDoc.GetLevels())
                                        {
                                            linkedLevelName.Add(level.Name);
                                        }
                                        if (linkedLevelName.Contains(comboBox_level.Text))
                                        {
                                            // The indexer overwrites instead of throwing, so a
                                            // floor met again through a second instance of the
                                            // same link gets a fresh group.
                                            collectedFloors.OfType<Floor>().ToList().ForEach(fl => { mapFloorIdToALLElementId[fl.Id] = new List<EleInfo>() { new EleInfo() { Id = fl.Id, Name = fl.Name, CateId = fl.Category.Id.IntegerValue } }; });
                                            foreach (Element elem in collectedFloors)
                                            {
                                                elem.SingleWorkBounsAnalysisData(
                                                    mapFloorIdToALLElementId, linkedDocLevel, uiapp.ActiveUIDocument.ActiveGraphicalView as View3D, this.List, UseHeight);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (doc.GetElement(this.refs[0].ElementId) is Floor && doc.GetElement(this.refs[0].ElementId).Category.Id.IntegerValue != (int)BuiltInCategory.OST_Floors)
                        {
                            // The first other element in the checked categories whose GetUpOutline
                            // box meets the picked element's, with zero tolerance, is analysed
                            // against level.
                            Element ef = doc.GetElement(refs.FirstOrDefault().ElementId);
                            FilteredElementCollector filteredEle = new FilteredElementCollector(doc);
                            var floorToAnalysis = filteredEle.WherePasses(new ExclusionFilter(new List<ElementId>() { this.refs.FirstOrDefault().ElementId }))
                            .WherePasses(ctgf).ToList().FirstOrDefault(a => a.get_BoundingBox(uiapp.ActiveUIDocument.ActiveGraphicalView as View3D).GetUpOutline().Intersects(ef.get_BoundingBox(uiapp.ActiveUIDocument.ActiveGraphicalView as View3D).GetUpOutline(), 0));
                            if (floorToAnalysis != null)
                                floorToAnalysis.SingleWorkBounsAnalysisData(mapFloorIdToALLElementId, level, uiapp.ActiveUIDocument.ActiveGraphicalView as View3D, List, UseHeight);
                        }
                        else
                        {
                            var doc1 = doc.IsLinked ? doc : this.rvtInsList.FirstOrDefault(a => a.GetLinkDocument().GetElement(refs[0].ElementId) != null).GetLinkDocument();
                            View3D v3 = uiapp.ActiveUIDocument.ActiveGraphicalView as View3D;
                            FilteredElementCollector filteredEle = new FilteredElementCollector(doc1);

                            var floorToAnalysis = filteredEle.WherePasses(new ExclusionFilter(new List<ElementId>() { this.refs.FirstOrDefault().ElementId })).
                            WherePasses(ctgf).Where(a =>
                            {
                               BoundingBoxXYZ box = a.get_BoundingBox(v3);
                               XYZ max = box.Max;
                               XYZ min = box.Min;
                               RevitLinkInstance pickedIns = v3.Document.GetElement(this.refs.FirstOrDefault().ElementId) as RevitLinkInstance;
                               Transform trans = pickedIns != null ? pickedIns.GetTotalTransform() : Transform.Identity;
                               // The candidate's geometry is moved by the picked instance's
                               // transform, or left in place when the pick is not a link instance.
                               // The candidate is taken when that outline contains its
                               // own view box, with zero tolerance.
                               Outline outline = new Outline(a.get_Geometry(new Options()).CryTrans(trans).GetBoundingBox().Min,
                                                     a.get_Geometry(new Options()).CryTrans(trans).GetBoundingBox().Max);
                               return outline.ContainsOtherOutline(new Outline(min, max), 0);
                            }).ToList().FirstOrDefault();
                            // Only the first matching candidate is analysed. When none matches,
                            // the map stays empty.
                            if (floorToAnalysis != null)
                                floorToAnalysis.SingleWorkBounsAnalysisData(mapFloorIdToALLElementId, level, v3, List, UseHeight);
                        }

                    }
                }
            }
            // The grid is repainted after every run that gets past the category check.
            PaintEleGrid();
        }

        /// <summary>
        /// The result rows go into the element grid: row 0 is the header ("全选" selects all),
        /// then per analysed group its elements as name, category, height, id (column 3), grid.
        /// </summary>
        private void PaintEleGrid()
        {
            // The grid is rebuilt from scratch: five columns and a header row, then the rows the
            // painter adds.
            grid_ele.AllowUserToAddRows = false;
            grid_ele.Rows.Clear();
            grid_ele.ColumnCount = 5;
            grid_ele.Rows.Add();
            string[] head = { "全选", "类别", "净高", "ID", "轴网" };
            for (int c = 0; c < head.Length; c++)
                grid_ele[0, c] = new SourceGrid.Cells.Cell(head[c]);
            // Groups in which any entry has a null Ele are left out. ToList copies the keys, so
            // the dictionary is not being enumerated while the painter receives it.
            foreach (ElementId floorId in mapFloorIdToALLElementId.Where(kv => kv.Value.All(i => i.Ele != null)).Select(kv => kv.Key).ToList())
                BLLPaintGrid.paintElementsGrid(floorId, mapFloorIdToALLElementId, doc, grid_ele, UseHeight);
        }
        #region 行选择控制器所用成员
        /// <summary>
        /// Read-only views of the form's state for code that is handed this form.
        /// </summary>
        public Dictionary<ElementId, List<EleInfo>> mapToFloorElement { get { return mapFloorIdToALLElementId; } }
        public SourceGrid.Grid Grid2 { get { return grid_ele; } }
        public double height { get { return UseHeight; } }
        public UIDocument uidoc { get { return uiapp.ActiveUIDocument; } }
        /// <summary>
        /// Sets EleIds to the ids of the result: 1 gives the floors (the map's keys), any other
        /// value every element listed under them.
        /// </summary>
        public ICollection<ElementId> SetEleIds(int mode)
        {
            // With the map {F1: [F1, S1], F2: [F2]}, mode 1 gives [F1, F2] and mode 2 gives [F1,
            // S1, F2].
            EleIds = mode == 1 ? mapFloorIdToALLElementId.Keys.ToList() : mapFloorIdToALLElementId.Values.SelectMany(a => a.Select(i => i.Id)).ToList();
            return EleIds;
        }
        #endregion

        private void button_exportWord_Click(object sender, EventArgs e)
        {
            FormWordSettng formWordSet = new FormWordSettng();
            // uiDoc is set before ShowDialog so that the dialog's Load can prefill the report
            // name.
            formWordSet.uiDoc = uiapp.ActiveUIDocument;
            DialogResult dor = formWordSet.ShowDialog();
            if (DialogResult.OK == dor)
            {
                // Nothing is exported unless the settings dialog returns OK.
                // TransLetGround.transLet gets the folder, name, result map, height, checker and
                // host document.
                TransLetGround tG = new TransLetGround();
                tG.transLet(formWordSet.path, formWordSet.docName, mapFloorIdToALLElementId, UseHeight, formWordSet.checker, doc);
                // Then the section and plan pictures of each element with their Word pages,
                // written by the screenshot event under the same folder and checker.
                screeShoot.form = this;
                screeShoot.tip = tip;
                screeShoot.hostDoc = doc;
                // The identity is used when no level-based linked run has set trasf.
                screeShoot.hostTransform = trasf ?? Transform.Identity;
                screeShoot.mapRoomIdToALLElementId = mapFloorIdToALLElementId;
                screeShoot.level = level;
                screeShoot.useHeight = UseHeight;
                screeShoot.docPath = formWordSet.path;
                screeShoot.checker = formWordSet.checker;
                // Raise only queues the handler, which runs later, when Revit gets control, and
                // reads the fields set above. The map is passed as the same object, so another
                // analysis before then changes what the handler sees.
                screeShootEvent.Raise();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetHeightAnalysisFloorForm));
            this.textBox_userSetHeight = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_level = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grid_floor = new SourceGrid.Grid();
            this.grid_ele = new SourceGrid.Grid();
            this.label_num = new System.Windows.Forms.Label();
            this.treeView_selectCategory = new System.Windows.Forms.TreeView();
            this.label5 = new System.Windows.Forms.Label();
            this.button_mark = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button_analysisLevel = new System.Windows.Forms.Button();
            this.button_analysisFloor = new System.Windows.Forms.Button();
            this.button_exportWord = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_userSetHeight
            // 
            resources.ApplyResources(this.textBox_userSetHeight, "textBox_userSetHeight");
            this.textBox_userSetHeight.Name = "textBox_userSetHeight";
            this.textBox_userSetHeight.TabStop = false;
            this.toolTip1.SetToolTip(this.textBox_userSetHeight, resources.GetString("textBox_userSetHeight.ToolTip"));
            this.textBox_userSetHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_userSetHeight_KeyPress);
            this.textBox_userSetHeight.TextChanged += new System.EventHandler(this.textBox_userSetHeight_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBox_level
            // 
            resources.ApplyResources(this.comboBox_level, "comboBox_level");
            this.comboBox_level.FormattingEnabled = true;
            this.comboBox_level.Name = "comboBox_level";
            this.comboBox_level.TabStop = false;
            this.comboBox_level.SelectedIndexChanged += new System.EventHandler(this.comboBox_level_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // grid_floor
            // 
            resources.ApplyResources(this.grid_floor, "grid_floor");
            this.grid_floor.Name = "grid_floor";
            this.grid_floor.TabStop = true;
            this.grid_floor.ToolTipText = resources.GetString("grid_floor.ToolTipText");
            // 
            // grid_ele
            // 
            resources.ApplyResources(this.grid_ele, "grid_ele");
            this.grid_ele.Name = "grid_ele";
            this.grid_ele.TabStop = true;
            this.grid_ele.ToolTipText = resources.GetString("grid_ele.ToolTipText");
            // 
            // label_num
            // 
            resources.ApplyResources(this.label_num, "label_num");
            this.label_num.Name = "label_num";
            // 
            // treeView_selectCategory
            // 
            resources.ApplyResources(this.treeView_selectCategory, "treeView_selectCategory");
            this.treeView_selectCategory.CheckBoxes = true;
            this.treeView_selectCategory.Name = "treeView_selectCategory";
            this.treeView_selectCategory.TabStop = false;
            this.toolTip1.SetToolTip(this.treeView_selectCategory, resources.GetString("treeView_selectCategory.ToolTip"));
            this.treeView_selectCategory.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_selectCategory_AfterCheck);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // button_mark
            // 
            resources.ApplyResources(this.button_mark, "button_mark");
            this.button_mark.Name = "button_mark";
            this.button_mark.UseVisualStyleBackColor = true;
            this.button_mark.Click += new System.EventHandler(this.button_mark_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // button_analysisLevel
            // 
            resources.ApplyResources(this.button_analysisLevel, "button_analysisLevel");
            this.button_analysisLevel.Name = "button_analysisLevel";
            this.button_analysisLevel.UseVisualStyleBackColor = true;
            this.button_analysisLevel.Click += new System.EventHandler(this.button_analysisLevel_Click);
            // 
            // button_analysisFloor
            // 
            resources.ApplyResources(this.button_analysisFloor, "button_analysisFloor");
            this.button_analysisFloor.Name = "button_analysisFloor";
            this.button_analysisFloor.UseVisualStyleBackColor = true;
            this.button_analysisFloor.Click += new System.EventHandler(this.button_analysisFloor_Click);
            // 
            // button_exportWord
            // 
            resources.ApplyResources(this.button_exportWord, "button_exportWord");
            this.button_exportWord.Name = "button_exportWord";
            this.button_exportWord.UseVisualStyleBackColor = true;
            this.button_exportWord.Click += new System.EventHandler(this.button_exportWord_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox_userSetHeight);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // NetHeightAnalysisFloorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.button_exportWord);
            this.Controls.Add(this.button_analysisFloor);
            this.Controls.Add(this.button_analysisLevel);
            this.Controls.Add(this.grid_floor);
            this.Controls.Add(this.grid_ele);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button_mark);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.treeView_selectCategory);
            this.Controls.Add(this.label_num);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_level);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Name = "NetHeightAnalysisFloorForm";
            this.Load += new System.EventHandler(this.NetHeightAnalysisForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBox_userSetHeight;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_level;
        private System.Windows.Forms.Label label3;
        private SourceGrid.Grid grid_floor;
        public SourceGrid.Grid grid_ele;
        public System.Windows.Forms.Label label_num;
        public System.Windows.Forms.TreeView treeView_selectCategory;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_mark;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button_analysisLevel;
        private System.Windows.Forms.Button button_analysisFloor;
        private System.Windows.Forms.Button button_exportWord;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
