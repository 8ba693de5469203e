/*
 * Drives a clash-checking dialog for Revit. On load it passes each loaded link document of the
 * host to a combo-box painter and fills the level boxes, and picking a document rebuilds that
 * side's checkbox tree of categories and family types. The hard/soft radio pair swaps the level
 * panel for the clearance panel and decides which ExternalEvent the start button raises, so
 * detection runs later in Revit's API context rather than inside the click. HardDetect and
 * SoftDetect read both documents and trees, run the detectors and paint result grids. Importing an
 * .xlsx file repaints a reused hard or soft grid window, and closing this form closes both.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetHEightAnalysis2016;

namespace ClashDetection
{
    public class UIClashForm : System.Windows.Forms.Form
    {
        #region test

        public SoftCrashEvent sce { get; set; }
        /// <summary>
        /// button1_Click raises this in soft mode. Raise only queues the event, and Revit runs its
        /// handler afterwards in an API context, not inside the click.
        /// </summary>
        public ExternalEvent SoftCrash { get; set; }
        public ExternalEvent vevent { get; set; }
        /// <summary>
        /// 平铺
        /// </summary>
        public TileWindowsEvent te { get; set; }

        public ExternalEvent teEvent { get; set; }
        public CrashEvent ce { get; set; }
        /// <summary>
        /// button1_Click raises this when radioButton_hardclash is checked. It must be assigned
        /// before the start button is pressed, because that handler does not check it for null.
        /// </summary>
        public ExternalEvent hardCrash { get; set; }
        public ExternalEvent dcEvent { get; set; }
        public SelectElements se { get; set; }
        /// <summary>
        /// Raised by button2_Click, which is wired to the 选择图元 button. A null value makes that
        /// button do nothing.
        /// </summary>
        public ExternalEvent selectElements { get; set; }
        /// <summary>
        /// Replaced every time comboBoxCheck selects a Document, right after treeViewCheck has been
        /// cleared and the category list rebuilt for that document.
        /// </summary>
        private BLLPaintTreeViews painttreeviewsCheck;
        private BLLPaintTreeViews painttreeviewsDetect;
        /// <summary>
        /// Created in Load, recreated in OpenExcelDialog_FileOk if the user has closed and disposed
        /// it, and closed in UIClashForm_FormClosed.
        /// </summary>
        private UIHardGridForm hardgridForm;
        private UISoftGridForm softgridform;
        private System.Windows.Forms.ToolTip tt;
        public UIClashForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ComboBox comboBoxCheck;
        public System.Windows.Forms.ComboBox comboBoxDetect;
        public System.Windows.Forms.Button btn_getelements;
        public System.Windows.Forms.ComboBox comboBoxTop;
        public System.Windows.Forms.ComboBox comboBoxBottom;
        public System.Windows.Forms.TextBox softclashbox;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label softclashlabel;
        public System.Windows.Forms.Label mm;
        public System.Windows.Forms.RadioButton radioButton_hardclash;
        public System.Windows.Forms.RadioButton radioButton_softclash;
        public System.Windows.Forms.Button Checkall;
        public System.Windows.Forms.Button Checkturn;
        public System.Windows.Forms.Button Checkback;
        public System.Windows.Forms.Button Detectall;
        public System.Windows.Forms.Button Detectturn;
        public System.Windows.Forms.Button Detectback;
        public System.Windows.Forms.Button checkexpend;
        public System.Windows.Forms.Button checkclose;
        public System.Windows.Forms.Button detectexpend;
        public System.Windows.Forms.Button detectclose;
        public System.Windows.Forms.Button import;
        public System.Windows.Forms.OpenFileDialog openExcelDialog;
        public System.Windows.Forms.Label checktext;
        public System.Windows.Forms.Label detecttext;
        public System.Windows.Forms.TreeView treeViewCheck;
        public System.Windows.Forms.TreeView treeViewDetect;
        public System.Windows.Forms.Button buttonCheck_c_e;
        public System.Windows.Forms.Button buttonDetect_c_e;
        public System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.Button buttonIsSelectAll_c;
        public System.Windows.Forms.Button buttonSelectAll_d;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label4;
        public CalreRen.UI.GroupBoxRound groupBox1;
        public CalreRen.UI.GroupBoxRound groupBox2;
        public CalreRen.UI.GroupBoxRound groupBox3;
        public CalreRen.UI.GroupBoxRound groupBox4;
        #endregion

        #region 属性
        /// <summary>
        /// Host document. It must be set before the form loads, because Load collects its link
        /// instances, and GetCateTypes passes it next to the selected document.
        /// </summary>
        public Document doc { get; set; }
        public Autodesk.Revit.ApplicationServices.Application app { get; set; }
        /// <summary>
        /// 检测对象是否全选
        /// </summary>
        private Boolean TreeViewCheck_SelectAll { get; set; }
        /// <summary>
        /// 被检测对象是否全选
        /// </summary>
        private Boolean TreeViewDetect_SelectAll { get; set; }
        /// <summary>
        /// 检测对象是否展开了
        /// </summary>
        private Boolean TreeViewCheck_IsExpandAll { get; set; }
        /// <summary>
        /// 被检测对象是否展开了
        /// </summary>
        private Boolean TreeViewDetect_IsExpandAll { get; set; }
        /// <summary>
        /// Copied into every UISoftGridForm this form creates, both in Load and when a disposed one
        /// is replaced on import.
        /// </summary>
        public UIApplication uiApp { get; set; }
        #endregion

        private void UIClashForm_Load(object sender, EventArgs e)
        {
            // Only link documents are offered here, not doc itself. A failure while painting one
            // link shows its message, and the loop then moves on to the next link.
            List<Document> linkdocs = GetAllDocsDocument(doc);
            foreach (var linkdoc in linkdocs)
            {
                try
                {
                    Graphics g = CreateGraphics();
                    // Display scale relative to 96 DPI, rounded to two places. For example, 144
                    // DPI gives 1.5 and 120 DPI gives 1.25, and the painter receives that factor
                    // together with the document.
                    double d = Math.Round(g.DpiX / 96, 2);
                    BLLPaintDocComBoBox doccombobox = new BLLPaintDocComBoBox(this);
                    doccombobox.PaintDocComboBox(linkdoc, d, this);
                }
                catch (Exception ex)
                {
                    // 处理异常情况
                    MessageBox.Show(ex.Message);
                }
            }

            BLLPaintLevelCombobox paintlevelcombobox = new BLLPaintLevelCombobox();
            paintlevelcombobox.PaintLevelComboBox(comboBoxTop);
            paintlevelcombobox.PaintLevelComboBox(comboBoxBottom);

            this.comboBoxCheck.Refresh();
            this.comboBoxTop.Refresh();
            this.comboBoxBottom.Refresh();
            // radioButton_hardclash is already checked by InitializeComponent, so groupBox3 is
            // shown and groupBox4 keeps its designer state of hidden.
            radioButton_hardclash.Select();
            // Created here and reused by spreadsheet imports; both are closed when this form
            // closes.
            hardgridForm = new UIHardGridForm();
            hardgridForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.softgridform = new UISoftGridForm();
            softgridform.uiApp = this.uiApp;
            softgridform.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        }

        /// <summary>
        /// 获取当前文档所有已载入的链接文档
        /// </summary>
        /// <param name="doc"></param>
        public List<Document> GetAllDocsDocument(Document doc)
        {
            // GetLinkDocument returns null for a link that is not loaded, so such links are
            // skipped. Each instance adds its document, so two placed instances of one link add
            // that document twice.
            List<Document> links = new List<Document>();
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            using (IEnumerator<Element> iter = collector.OfClass(typeof(RevitLinkInstance)).GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    Element ee = iter.Current;
                    if (ee is RevitLinkInstance li)
                    {
                        var _doc = li.GetLinkDocument();
                        if (_doc != null)
                            links.Add(_doc);
                    }
                }
            }
            return links;
        }

        private void Softclashbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumJudger numJudger = new NumJudger();
            // Setting Handled to true suppresses the keystroke, so NumJudger_hm alone decides
            // which keys reach softclashbox.
            e.Handled = numJudger.NumJudger_hm(e);
        }

        private void TreeViewCheck_NodeMouseClick(object sender, MouseEventArgs e)
        {
            BLLTreeNodeSelect tns = new BLLTreeNodeSelect();
            // Takes the node under the cursor rather than SelectedNode and copies that node's
            // Checked value to its children. A click on empty space gives null and does nothing.
            TreeNode node = this.treeViewCheck.GetNodeAt(e.Location);
            if (node != null)
                tns.SetChildNodeCheckedState(node, node.Checked);//选中所有子节点
        }

        private void TreeViewDetect_NodeMouseClick(object sender, MouseEventArgs e)
        {
            BLLTreeNodeSelect tns = new BLLTreeNodeSelect();
            // Same propagation as on the checking side, applied to treeViewDetect.
            TreeNode node = this.treeViewDetect.GetNodeAt(e.Location);
            if (node != null)
                tns.SetChildNodeCheckedState(node, node.Checked);//选中所有子节点
        }

        private void comboBoxCheck_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast yields null for an empty selection or a non-Document item, and then the
            // current tree is left untouched. Clearing first means the new painter starts from an
            // empty tree.
            Document selectedcheckDoc = this.comboBoxCheck.SelectedItem as Document;
            if (selectedcheckDoc == null)
                return;
            this.treeViewCheck.Nodes.Clear();
            List<CateType> cateTypehm = GetCateTypes(this.treeViewCheck, selectedcheckDoc);
            painttreeviewsCheck = new BLLPaintTreeViews(this, treeViewCheck, selectedcheckDoc, cateTypehm);
        }

        private void comboBoxDetect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors comboBoxCheck_SelectedIndexChanged for the checked side: treeViewDetect is
            // cleared and repainted from the newly chosen document.
            Document selectedDetectDoc = this.comboBoxDetect.SelectedItem as Document;
            if (selectedDetectDoc == null)
                return;
            this.treeViewDetect.Nodes.Clear();
            List<CateType> cateTypehm = GetCateTypes(this.treeViewDetect, selectedDetectDoc);
            painttreeviewsDetect = new BLLPaintTreeViews(this, treeViewDetect, selectedDetectDoc, cateTypehm);
        }

        private void ClashDetect_Click(object sender, EventArgs e)
        {

        }

        private List<CateType> GetCateTypes(TreeView treeViewCheck, Document selectedCheckDoc)
        {
            BLLGetElements getelements = new BLLGetElements();
            // Categories and family types are first read from the selected document. Elements are
            // then collected for those names and grouped into CateType entries, together with the
            // host document and the skip list.
            IList<BLLGetElements.CateTypeName> cateTypeNames = getelements.GetFamilyTypeNames(selectedCheckDoc);
            // Filter names are given whole, in the colon-separated form shown, and are handed
            // unchanged to GetCategory_FamilyTypeNames.
            List<string> categoryExceptions = new List<string>()
            {
                // 添加您要跳过的过滤器名称到这里
                "Architecture[链接]:Model in Place:屋顶",
                "Architecture[链接]:Model in Place:墙"
            };

            IList<Element> allElements = getelements.GetElements(selectedCheckDoc, cateTypeNames);
            IList<CateType> cateTypehm = getelements.GetCategory_FamilyTypeNames(this.doc, selectedCheckDoc, allElements, cateTypeNames, categoryExceptions);

            // ToList copies the IList result into a List, which is the type the tree painter and
            // the detectors take.
            return cateTypehm.ToList();
        }

        private void comboBoxTop_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A level change repaints each side that already has a document selected. The handlers
            // read only their combo boxes, so forwarding this sender and e changes nothing.
            if (this.comboBoxCheck.SelectedItem != null)
                comboBoxCheck_SelectedIndexChanged(sender, e);
            if (this.comboBoxDetect.SelectedItem != null)
                comboBoxDetect_SelectedIndexChanged(sender, e);
        }

        private void comboBoxBottom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same repaint of both sides as for the top level.
            if (this.comboBoxCheck.SelectedItem != null)
                comboBoxCheck_SelectedIndexChanged(sender, e);
            if (this.comboBoxDetect.SelectedItem != null)
                comboBoxDetect_SelectedIndexChanged(sender, e);
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so one switch fires it twice, once for the
            // button being unchecked and once for the one being checked. Both calls reach the same
            // panel state.
            if (this.radioButton_hardclash.Checked)
            {
                this.groupBox3.Show();
                this.groupBox4.Hide();
            }
            else
            {
                this.groupBox3.Hide();
                this.groupBox4.Show();
            }
        }

        private void softclashbox_TextChanged(object sender, EventArgs e)
        {
            double softClash;
            // Text that does not parse, such as an empty box, is left as typed. A parsed value is
            // passed through NumClash_hm, and the result is written back into the box.
            if (!double.TryParse(this.softclashbox.Text, out softClash))
                return;
            NumClash numClash = new NumClash();
            double numberofClash = numClash.NumClash_hm(softClash);
            // If the written text differs, this handler runs again on it, so the NumClash_hm
            // result is itself parsed and passed through once more.
            this.softclashbox.Text = numberofClash.ToString();
        }

        #region 所有节点的事件
        //全选
        private void Checkall_Click(object sender = null, EventArgs e = null)
        {
            // Sets only roots and their direct children, and deeper nodes keep their state. The
            // default parameters let buttonIsSelectAll_Click call it without event arguments.
            foreach (TreeNode node in this.treeViewCheck.Nodes)
            {
                node.Checked = true;
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = true;
                }
            }
        }
        //反选
        private void Checkturn_Click(object sender, EventArgs e)
        {
            // A root without children is flipped directly. Otherwise each child is flipped and the
            // root is checked only if every child ends up checked. For example, children [on, off]
            // become [off, on], so the root ends unchecked.
            foreach (TreeNode node in this.treeViewCheck.Nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    node.Checked = !node.Checked;
                    continue;
                }
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = !childNode.Checked;
                }
                node.Checked = true;
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (!childNode.Checked)
                    {
                        node.Checked = false;
                    }
                }
            }
        }
        // 清空
        private void Checkback_Click(object sender = null, EventArgs e = null)
        {
            // Unchecks roots and their direct children only. The default parameters allow a direct
            // call from buttonIsSelectAll_Click.
            foreach (TreeNode node in this.treeViewCheck.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = false;
                }
            }
        }
        //全选
        private void Detectall_Click(object sender = null, EventArgs e = null)
        {
            // treeViewDetect counterpart of Checkall_Click, also callable without arguments from
            // buttonSelectAll_d_Click.
            foreach (TreeNode node in this.treeViewDetect.Nodes)
            {
                node.Checked = true;
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = true;
                }
            }
        }
        //反选
        private void Detectturn_Click(object sender, EventArgs e)
        {
            // Same flip rule as Checkturn_Click: flipped children decide the root's state, and
            // roots without children simply invert.
            foreach (TreeNode node in this.treeViewDetect.Nodes)
            {
                if (node.Nodes.Count == 0)
                {
                    node.Checked = !node.Checked;
                    continue;
                }
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = !childNode.Checked;
                }
                node.Checked = true;
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (!childNode.Checked)
                    {
                        node.Checked = false;
                    }
                }
            }
        }
        // 清空
        private void Detectback_Click(object sender = null, EventArgs e = null)
        {
            // treeViewDetect counterpart of Checkback_Click.
            foreach (TreeNode node in this.treeViewDetect.Nodes)
            {
                node.Checked = false;
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.Checked = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// 检测对象：展开
        /// </summary>
        private void checkexpend_Click(object sender, EventArgs e)
        {
            // ExpandAll opens each root together with all of its descendants.
            foreach (TreeNode tn in this.treeViewCheck.Nodes)
            {
                tn.ExpandAll();
            }
        }
        /// <summary>
        /// 检测对象：闭合
        /// </summary>
        private void checkclose_Click(object sender, EventArgs e)
        {
            foreach (TreeNode tn in this.treeViewCheck.Nodes)
            {
                tn.Collapse();
            }
        }
        /// <summary>
        /// 被检测对象：展开
        /// </summary>
        private void detectexpend_Click(object sender, EventArgs e)
        {
            foreach (TreeNode tn in this.treeViewDetect.Nodes)
            {
                tn.ExpandAll();
            }
        }
        /// <summary>
        /// 被检测对象：闭合
        /// </summary>
        private void detectclose_Click(object sender, EventArgs e)
        {
            foreach (TreeNode tn in this.treeViewDetect.Nodes)
            {
                tn.Collapse();
            }
        }

        /// <summary>
        /// 点击了导入按钮显示OpenFileDialog控件。
        /// </summary>
        private void import_Click(object sender, EventArgs e)
        {
            // The preset FileName is the hint text shown in the name field. The ShowDialog result
            // is ignored because loading happens in OpenExcelDialog_FileOk, which the dialog
            // raises only when a file is confirmed.
            this.openExcelDialog.FileName = "——点击选择文件——";
            this.openExcelDialog.ShowDialog();
        }
        /// <summary>
        /// 读取所选的Excel文件，并显示到碰撞结果表格窗体中.
        /// </summary>
        private void OpenExcelDialog_FileOk(object sender, CancelEventArgs e)
        {
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            // Main window handle of the host process, used to give focus back to it after a grid
            // window is shown.
            IntPtr hWnd = currentProcess.MainWindowHandle;
            FileInfo excelFile = new FileInfo(this.openExcelDialog.FileName);
            OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(excelFile);
            string path = openExcelDialog.FileName;
            // The current mode decides which grid form receives the file. A form the user has
            // closed is disposed, so it is replaced by one set up the same way as in Load.
            if (this.radioButton_hardclash.Checked)
            {
                if (this.hardgridForm.IsDisposed)
                {
                    hardgridForm = new UIHardGridForm();
                    hardgridForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                }
                BLLPaintGrid bllPaintGrid = new BLLPaintGrid(this.hardgridForm);
                bllPaintGrid.HardGrid_DataGridView_FileOk(path);
                // If an open form is named UIHardGridForm, the grid has already been repainted
                // above, so the method returns without calling Show again or moving focus.
                foreach (System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms)
                {
                    if (frm.Name == "UIHardGridForm")
                    {
                        return;
                    }
                }
                // With a Manual start position the window appears at its current Location instead
                // of being placed by Windows.
                this.hardgridForm.StartPosition = FormStartPosition.Manual;
                this.hardgridForm.Show();
                WindowPlacement.SetForegroundWindow(hWnd);
            }
            else
            {
                if (this.softgridform.IsDisposed)
                {
                    this.softgridform = new UISoftGridForm();
                    softgridform.uiApp = this.uiApp;
                    softgridform.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                }
                BLLPaintGrid bllPaintGrid = new BLLPaintGrid(this.softgridform);
                bllPaintGrid.SoftGrid_DataGridView_FileOk(path);
                // Same early return for an already open UISoftGridForm after its grid has been
                // repainted.
                foreach (System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms)
                {
                    if (frm.Name == "UISoftGridForm")
                    {
                        return;
                    }
                }
                this.softgridform.StartPosition = FormStartPosition.Manual;
                this.softgridform.Show();
                WindowPlacement.SetForegroundWindow(hWnd);
            }
        }
        /// <summary>
        /// 获取树节点选中项的数量
        /// </summary>
        private int getCheckedNum()
        {
            // Counts the direct children of checked roots, not the checked children. A checked
            // root with 5 children adds 5 even if only 2 of them are checked, and checked children
            // under an unchecked root add nothing.
            int checkedCount = 0;
            foreach (TreeNode node in treeViewCheck.Nodes) // 遍历所有根节点
            {
                if (node.Checked)
                {
                    checkedCount += node.Nodes.Count; // 当前节点子项的数量
                }
            }
            return checkedCount;
        }
        private int getDetectedNum()
        {
            int checkedCount = 0;
            foreach (TreeNode node in treeViewDetect.Nodes) // 遍历所有根节点
            {
                if (node.Checked)
                {
                    checkedCount += node.Nodes.Count; // 当前节点子项的数量
                }
            }
            return checkedCount;
        }

        /// <summary>
        /// 为ConfirmRefClash函数做准备，包括参数和事件触犯，让事件处理函数获取参数
        /// </summary>
        public void HardDetect()
        {
            // noSelect becomes true when either tree has no checked root that has children. For
            // example, a checked root with zero children still counts 0, and the flag is passed on
            // to HardclashDetect.
            bool noSelect = false;
            // Passed by ref so that HardclashDetect can fill or replace it.
            Dictionary<string, long> Repeat = new Dictionary<string, long>();
            // A direct cast yields null when nothing is selected and throws InvalidCastException
            // for a non-Document item.
            Document selectedCheckDoc = (Document)this.comboBoxCheck.SelectedItem;
            Document selectedDetectDoc = (Document)this.comboBoxDetect.SelectedItem;
            if (getCheckedNum() == 0 || getDetectedNum() == 0)
            {
                noSelect = true;
            }
            // Category lists are rebuilt from the documents at detection time rather than taken
            // from the tree painters.
            List<CateType> checkcateTypehm = GetCateTypes(this.treeViewCheck, selectedCheckDoc);
            List<CateType> detectcateTypehm = GetCateTypes(this.treeViewDetect, selectedDetectDoc);
            BLLHardClashDetection hardClashDetection = new BLLHardClashDetection(this);
            BLLPaintGrid hmpaintGrid = new BLLPaintGrid();
            // Results are read from hardclashDetection, the instance passed as an argument, while
            // HardclashDetect is invoked on hardClashDetection.
            BLLHardClashDetection hardclashDetection = new BLLHardClashDetection(this);
            try
            {
                hardClashDetection.HardclashDetect(ref Repeat, hardclashDetection, true, false, selectedCheckDoc, selectedDetectDoc, this.treeViewCheck, treeViewDetect, checkcateTypehm, detectcateTypehm, comboBoxTop, comboBoxBottom, noSelect);
            }
            catch (Exception hardClashex)
            {
                // Any exception only produces this message, and grid painting below still runs
                // with whatever the result instance holds.
                MessageBox.Show("检测出错请检查参数设置", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            hmpaintGrid.PaintHardDetectGrid(hardclashDetection.listHardClashDetections, hardclashDetection.ListHardresults, hardclashDetection.Hardcount);
        }
        /// <summary>
        /// Follows the HardDetect flow without level boxes, noSelect or the Repeat map. Here the
        /// instance that runs SoftclashDetect is also the one passed in and read for the grid.
        /// </summary>
        public void SoftDetect()
        {
            Document selectedCheckDoc = (Document)this.comboBoxCheck.SelectedItem;
            Document selectedDetectDoc = (Document)this.comboBoxDetect.SelectedItem;
            List<CateType> checkcateTypehm = GetCateTypes(this.treeViewCheck, selectedCheckDoc);
            List<CateType> detectcateTypehm = GetCateTypes(this.treeViewDetect, selectedDetectDoc);
            BLLSoftClashDetection softClashDetection = new BLLSoftClashDetection(this);
            BLLPaintGrid hmpaintGrid = new BLLPaintGrid();
            BLLSoftClashDetection softclashDetection = new BLLSoftClashDetection(this);
            try
            {
                softclashDetection.SoftclashDetect(softclashDetection, selectedCheckDoc, selectedDetectDoc, this.treeViewCheck, treeViewDetect, checkcateTypehm, detectcateTypehm);
            }
            catch (Exception softClashex)
            {
                MessageBox.Show("检测出错请检查参数设置", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            hmpaintGrid.PaintSoftDetectGrid(softclashDetection.spatialElements, softclashDetection.listSoftClashDetections, softclashDetection.spatialresults, softclashDetection.Count);
        }

        /// <summary>
        /// Only queues the ExternalEvent for the checked mode. The form stays responsive, and the
        /// detection runs once Revit processes the event.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.radioButton_hardclash.Checked)
            {
                this.hardCrash.Raise();
            }
            else
            {
                this.SoftCrash.Raise();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (this.selectElements != null)
            {
                this.selectElements.Raise();
            }
        }

        /// <summary>
        /// The flag records whether the last click here checked everything. When it is false, the
        /// click checks all and the caption becomes 取消选择; when it is true, the click clears all and
        /// the caption reverts. The caption is chosen before the flag flips, and only this handler
        /// changes the flag.
        /// </summary>
        private void buttonIsSelectAll_Click(object sender, EventArgs e)
        {
            if (this.TreeViewCheck_SelectAll)
                Checkback_Click();
            else
                Checkall_Click();
            buttonIsSelectAll_c.Text = this.TreeViewCheck_SelectAll ? "从Revit中筛选" : "取消选择";
            this.TreeViewCheck_SelectAll = !TreeViewCheck_SelectAll;
        }

        /// <summary>
        /// Same toggle for treeViewDetect, driven by TreeViewDetect_SelectAll.
        /// </summary>
        private void buttonSelectAll_d_Click(object sender, EventArgs e)
        {
            if (this.TreeViewDetect_SelectAll)
                Detectback_Click();
            else
                Detectall_Click();
            buttonSelectAll_d.Text = this.TreeViewDetect_SelectAll ? "从Revit中筛选" : "取消选择";
            this.TreeViewDetect_SelectAll = !TreeViewDetect_SelectAll;
        }
        private void cb_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Owner-draw handler for both document combo boxes. e.Index is -1 when there is no
            // item, and then nothing is drawn. The text comes from GetItemText and is drawn in
            // black over the state background.
            if (e.Index >= 0)
            {
                System.Drawing.Rectangle rect = e.Bounds;
                e.DrawBackground();
                System.Windows.Forms.ComboBox comboBox = (System.Windows.Forms.ComboBox)sender;
                e.Graphics.DrawString(comboBox.GetItemText(comboBox.Items[e.Index]),
                    e.Font, Brushes.Black, rect);
                e.DrawFocusRectangle();
            }
        }

        private void cb_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
        }

        private void treeViewDetect_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The caption follows the expansion state of the newly selected node at the moment of
            // selection.
            buttonDetect_c_e.Text = e.Node.IsExpanded ? "折叠所选" : "展开所选";
        }

        /// <summary>
        /// 设置窗体的打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.Timer)?.Stop();
            // Stops the timer that raised the tick first, so the form becomes fully opaque only
            // once.
            this.Opacity = 1;
        }

        private void UIClashForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Both grid windows close together with this form. They are created together in Load,
            // so their references are set or unset together.
            if (this.hardgridForm != null && this.softgridform != null)
            {
                this.hardgridForm.Close();
                this.softgridform.Close();
            }
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        private void UIClashForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void UIClashForm_Activated(object sender, EventArgs e)
        {
            // On each activation this window is brought to the foreground by its own handle
            // through WindowPlacement.
            WindowPlacement.SetForegroundWindow(this.Handle);
        }

        private void timer1_Tick_1(object sender, EventArgs e)
        {
        }

        private void checkedComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void UIClashForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        protected override void Dispose(bool disposing)
        {
            // components owns the two ToolTips created in InitializeComponent, so disposing it
            // releases them with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. groupBox1 holds the checking side and groupBox2 the checked side.
        /// groupBox3 (levels, hard mode) and groupBox4 (clearance in mm, soft mode) sit at the same
        /// position, and groupBox4 starts hidden. The 选择图元 button is wired to button2_Click and
        /// 开始检测 to button1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UIClashForm));
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.groupBox3 = new CalreRen.UI.GroupBoxRound();
            this.groupBox4 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxCheck = new System.Windows.Forms.ComboBox();
            this.comboBoxDetect = new System.Windows.Forms.ComboBox();
            this.comboBoxTop = new System.Windows.Forms.ComboBox();
            this.comboBoxBottom = new System.Windows.Forms.ComboBox();
            this.checktext = new System.Windows.Forms.Label();
            this.detecttext = new System.Windows.Forms.Label();
            this.treeViewCheck = new System.Windows.Forms.TreeView();
            this.treeViewDetect = new System.Windows.Forms.TreeView();
            this.Checkall = new System.Windows.Forms.Button();
            this.Checkturn = new System.Windows.Forms.Button();
            this.Checkback = new System.Windows.Forms.Button();
            this.Detectall = new System.Windows.Forms.Button();
            this.Detectturn = new System.Windows.Forms.Button();
            this.Detectback = new System.Windows.Forms.Button();
            this.checkexpend = new System.Windows.Forms.Button();
            this.checkclose = new System.Windows.Forms.Button();
            this.detectexpend = new System.Windows.Forms.Button();
            this.detectclose = new System.Windows.Forms.Button();
            this.buttonCheck_c_e = new System.Windows.Forms.Button();
            this.buttonDetect_c_e = new System.Windows.Forms.Button();
            this.buttonIsSelectAll_c = new System.Windows.Forms.Button();
            this.buttonSelectAll_d = new System.Windows.Forms.Button();
            this.softclashbox = new System.Windows.Forms.TextBox();
            this.softclashlabel = new System.Windows.Forms.Label();
            this.mm = new System.Windows.Forms.Label();
            this.radioButton_hardclash = new System.Windows.Forms.RadioButton();
            this.radioButton_softclash = new System.Windows.Forms.RadioButton();
            this.btn_getelements = new System.Windows.Forms.Button();
            this.import = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.openExcelDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxCheck);
            this.groupBox1.Controls.Add(this.checktext);
            this.groupBox1.Controls.Add(this.treeViewCheck);
            this.groupBox1.Controls.Add(this.Checkall);
            this.groupBox1.Controls.Add(this.Checkturn);
            this.groupBox1.Controls.Add(this.Checkback);
            this.groupBox1.Controls.Add(this.buttonCheck_c_e);
            this.groupBox1.Controls.Add(this.checkexpend);
            this.groupBox1.Controls.Add(this.checkclose);
            this.groupBox1.Controls.Add(this.buttonIsSelectAll_c);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(290, 360);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "检测对象";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "文档";
            //
            // comboBoxCheck
            //
            this.comboBoxCheck.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxCheck.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCheck.Location = new System.Drawing.Point(60, 22);
            this.comboBoxCheck.Name = "comboBoxCheck";
            this.comboBoxCheck.Size = new System.Drawing.Size(220, 25);
            this.comboBoxCheck.TabIndex = 1;
            this.comboBoxCheck.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cb_DrawItem);
            this.comboBoxCheck.SelectedIndexChanged += new System.EventHandler(this.comboBoxCheck_SelectedIndexChanged);
            this.comboBoxCheck.DropDownClosed += new System.EventHandler(this.cb_DropDownClosed);
            //
            // checktext
            //
            this.checktext.AutoSize = true;
            this.checktext.Location = new System.Drawing.Point(10, 56);
            this.checktext.Name = "checktext";
            this.checktext.Size = new System.Drawing.Size(56, 17);
            this.checktext.TabIndex = 2;
            this.checktext.Text = "检测对象";
            //
            // treeViewCheck
            //
            this.treeViewCheck.CheckBoxes = true;
            this.treeViewCheck.Location = new System.Drawing.Point(10, 76);
            this.treeViewCheck.Name = "treeViewCheck";
            this.treeViewCheck.Size = new System.Drawing.Size(270, 200);
            this.treeViewCheck.TabIndex = 3;
            this.treeViewCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeViewCheck_NodeMouseClick);
            //
            // Checkall
            //
            this.Checkall.Location = new System.Drawing.Point(10, 286);
            this.Checkall.Name = "Checkall";
            this.Checkall.Size = new System.Drawing.Size(60, 25);
            this.Checkall.TabIndex = 4;
            this.Checkall.Text = "全选";
            this.Checkall.UseVisualStyleBackColor = true;
            this.Checkall.Click += new System.EventHandler(this.Checkall_Click);
            //
            // Checkturn
            //
            this.Checkturn.Location = new System.Drawing.Point(76, 286);
            this.Checkturn.Name = "Checkturn";
            this.Checkturn.Size = new System.Drawing.Size(60, 25);
            this.Checkturn.TabIndex = 5;
            this.Checkturn.Text = "反选";
            this.Checkturn.UseVisualStyleBackColor = true;
            this.Checkturn.Click += new System.EventHandler(this.Checkturn_Click);
            //
            // Checkback
            //
            this.Checkback.Location = new System.Drawing.Point(142, 286);
            this.Checkback.Name = "Checkback";
            this.Checkback.Size = new System.Drawing.Size(60, 25);
            this.Checkback.TabIndex = 6;
            this.Checkback.Text = "清空";
            this.Checkback.UseVisualStyleBackColor = true;
            this.Checkback.Click += new System.EventHandler(this.Checkback_Click);
            //
            // buttonCheck_c_e
            //
            this.buttonCheck_c_e.Location = new System.Drawing.Point(208, 286);
            this.buttonCheck_c_e.Name = "buttonCheck_c_e";
            this.buttonCheck_c_e.Size = new System.Drawing.Size(72, 25);
            this.buttonCheck_c_e.TabIndex = 7;
            this.buttonCheck_c_e.Text = "展开所选";
            this.buttonCheck_c_e.UseVisualStyleBackColor = true;
            //
            // checkexpend
            //
            this.checkexpend.Location = new System.Drawing.Point(10, 320);
            this.checkexpend.Name = "checkexpend";
            this.checkexpend.Size = new System.Drawing.Size(60, 25);
            this.checkexpend.TabIndex = 8;
            this.checkexpend.Text = "展开";
            this.checkexpend.UseVisualStyleBackColor = true;
            this.checkexpend.Click += new System.EventHandler(this.checkexpend_Click);
            //
            // checkclose
            //
            this.checkclose.Location = new System.Drawing.Point(76, 320);
            this.checkclose.Name = "checkclose";
            this.checkclose.Size = new System.Drawing.Size(60, 25);
            this.checkclose.TabIndex = 9;
            this.checkclose.Text = "闭合";
            this.checkclose.UseVisualStyleBackColor = true;
            this.checkclose.Click += new System.EventHandler(this.checkclose_Click);
            //
            // buttonIsSelectAll_c
            //
            this.buttonIsSelectAll_c.Location = new System.Drawing.Point(142, 320);
            this.buttonIsSelectAll_c.Name = "buttonIsSelectAll_c";
            this.buttonIsSelectAll_c.Size = new System.Drawing.Size(138, 25);
            this.buttonIsSelectAll_c.TabIndex = 10;
            this.buttonIsSelectAll_c.Text = "从Revit中筛选";
            this.buttonIsSelectAll_c.UseVisualStyleBackColor = true;
            this.buttonIsSelectAll_c.Click += new System.EventHandler(this.buttonIsSelectAll_Click);
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboBoxDetect);
            this.groupBox2.Controls.Add(this.detecttext);
            this.groupBox2.Controls.Add(this.treeViewDetect);
            this.groupBox2.Controls.Add(this.Detectall);
            this.groupBox2.Controls.Add(this.Detectturn);
            this.groupBox2.Controls.Add(this.Detectback);
            this.groupBox2.Controls.Add(this.buttonDetect_c_e);
            this.groupBox2.Controls.Add(this.detectexpend);
            this.groupBox2.Controls.Add(this.detectclose);
            this.groupBox2.Controls.Add(this.buttonSelectAll_d);
            this.groupBox2.Location = new System.Drawing.Point(318, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(290, 360);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "被检测对象";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "文档";
            //
            // comboBoxDetect
            //
            this.comboBoxDetect.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxDetect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDetect.Location = new System.Drawing.Point(60, 22);
            this.comboBoxDetect.Name = "comboBoxDetect";
            this.comboBoxDetect.Size = new System.Drawing.Size(220, 25);
            this.comboBoxDetect.TabIndex = 1;
            this.comboBoxDetect.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cb_DrawItem);
            this.comboBoxDetect.SelectedIndexChanged += new System.EventHandler(this.comboBoxDetect_SelectedIndexChanged);
            this.comboBoxDetect.DropDownClosed += new System.EventHandler(this.cb_DropDownClosed);
            //
            // detecttext
            //
            this.detecttext.AutoSize = true;
            this.detecttext.Location = new System.Drawing.Point(10, 56);
            this.detecttext.Name = "detecttext";
            this.detecttext.Size = new System.Drawing.Size(68, 17);
            this.detecttext.TabIndex = 2;
            this.detecttext.Text = "被检测对象";
            //
            // treeViewDetect
            //
            this.treeViewDetect.CheckBoxes = true;
            this.treeViewDetect.Location = new System.Drawing.Point(10, 76);
            this.treeViewDetect.Name = "treeViewDetect";
            this.treeViewDetect.Size = new System.Drawing.Size(270, 200);
            this.treeViewDetect.TabIndex = 3;
            this.treeViewDetect.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDetect_AfterSelect);
            this.treeViewDetect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeViewDetect_NodeMouseClick);
            //
            // Detectall
            //
            this.Detectall.Location = new System.Drawing.Point(10, 286);
            this.Detectall.Name = "Detectall";
            this.Detectall.Size = new System.Drawing.Size(60, 25);
            this.Detectall.TabIndex = 4;
            this.Detectall.Text = "全选";
            this.Detectall.UseVisualStyleBackColor = true;
            this.Detectall.Click += new System.EventHandler(this.Detectall_Click);
            //
            // Detectturn
            //
            this.Detectturn.Location = new System.Drawing.Point(76, 286);
            this.Detectturn.Name = "Detectturn";
            this.Detectturn.Size = new System.Drawing.Size(60, 25);
            this.Detectturn.TabIndex = 5;
            this.Detectturn.Text = "反选";
            this.Detectturn.UseVisualStyleBackColor = true;
            this.Detectturn.Click += new System.EventHandler(this.Detectturn_Click);
            //
            // Detectback
            //
            this.Detectback.Location = new System.Drawing.Point(142, 286);
            this.Detectback.Name = "Detectback";
            this.Detectback.Size = new System.Drawing.Size(60, 25);
            this.Detectback.TabIndex = 6;
            this.Detectback.Text = "清空";
            this.Detectback.UseVisualStyleBackColor = true;
            this.Detectback.Click += new System.EventHandler(this.Detectback_Click);
            //
            // buttonDetect_c_e
            //
            this.buttonDetect_c_e.Location = new System.Drawing.Point(208, 286);
            this.buttonDetect_c_e.Name = "buttonDetect_c_e";
            this.buttonDetect_c_e.Size = new System.Drawing.Size(72, 25);
            this.buttonDetect_c_e.TabIndex = 7;
            this.buttonDetect_c_e.Text = "展开所选";
            this.buttonDetect_c_e.UseVisualStyleBackColor = true;
            //
            // detectexpend
            //
            this.detectexpend.Location = new System.Drawing.Point(10, 320);
            this.detectexpend.Name = "detectexpend";
            this.detectexpend.Size = new System.Drawing.Size(60, 25);
            this.detectexpend.TabIndex = 8;
            this.detectexpend.Text = "展开";
            this.detectexpend.UseVisualStyleBackColor = true;
            this.detectexpend.Click += new System.EventHandler(this.detectexpend_Click);
            //
            // detectclose
            //
            this.detectclose.Location = new System.Drawing.Point(76, 320);
            this.detectclose.Name = "detectclose";
            this.detectclose.Size = new System.Drawing.Size(60, 25);
            this.detectclose.TabIndex = 9;
            this.detectclose.Text = "闭合";
            this.detectclose.UseVisualStyleBackColor = true;
            this.detectclose.Click += new System.EventHandler(this.detectclose_Click);
            //
            // buttonSelectAll_d
            //
            this.buttonSelectAll_d.Location = new System.Drawing.Point(142, 320);
            this.buttonSelectAll_d.Name = "buttonSelectAll_d";
            this.buttonSelectAll_d.Size = new System.Drawing.Size(138, 25);
            this.buttonSelectAll_d.TabIndex = 10;
            this.buttonSelectAll_d.Text = "从Revit中筛选";
            this.buttonSelectAll_d.UseVisualStyleBackColor = true;
            this.buttonSelectAll_d.Click += new System.EventHandler(this.buttonSelectAll_d_Click);
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.comboBoxTop);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.comboBoxBottom);
            this.groupBox3.Location = new System.Drawing.Point(12, 380);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(290, 90);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "硬碰撞";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "顶部标高";
            //
            // comboBoxTop
            //
            this.comboBoxTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTop.Location = new System.Drawing.Point(80, 22);
            this.comboBoxTop.Name = "comboBoxTop";
            this.comboBoxTop.Size = new System.Drawing.Size(200, 25);
            this.comboBoxTop.TabIndex = 1;
            this.comboBoxTop.SelectedIndexChanged += new System.EventHandler(this.comboBoxTop_SelectedIndexChanged);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 17);
            this.label4.TabIndex = 2;
            this.label4.Text = "底部标高";
            //
            // comboBoxBottom
            //
            this.comboBoxBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBottom.Location = new System.Drawing.Point(80, 54);
            this.comboBoxBottom.Name = "comboBoxBottom";
            this.comboBoxBottom.Size = new System.Drawing.Size(200, 25);
            this.comboBoxBottom.TabIndex = 3;
            this.comboBoxBottom.SelectedIndexChanged += new System.EventHandler(this.comboBoxBottom_SelectedIndexChanged);
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.softclashlabel);
            this.groupBox4.Controls.Add(this.softclashbox);
            this.groupBox4.Controls.Add(this.mm);
            this.groupBox4.Location = new System.Drawing.Point(12, 380);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(290, 90);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "软碰撞";
            this.groupBox4.Visible = false;
            //
            // softclashlabel
            //
            this.softclashlabel.AutoSize = true;
            this.softclashlabel.Location = new System.Drawing.Point(10, 26);
            this.softclashlabel.Name = "softclashlabel";
            this.softclashlabel.Size = new System.Drawing.Size(56, 17);
            this.softclashlabel.TabIndex = 0;
            this.softclashlabel.Text = "间距";
            //
            // softclashbox
            //
            this.softclashbox.Location = new System.Drawing.Point(80, 22);
            this.softclashbox.Name = "softclashbox";
            this.softclashbox.Size = new System.Drawing.Size(160, 23);
            this.softclashbox.TabIndex = 1;
            this.softclashbox.TextChanged += new System.EventHandler(this.softclashbox_TextChanged);
            this.softclashbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Softclashbox_KeyPress);
            //
            // mm
            //
            this.mm.AutoSize = true;
            this.mm.Location = new System.Drawing.Point(246, 26);
            this.mm.Name = "mm";
            this.mm.Size = new System.Drawing.Size(30, 17);
            this.mm.TabIndex = 2;
            this.mm.Text = "mm";
            //
            // radioButton_hardclash
            //
            this.radioButton_hardclash.AutoSize = true;
            this.radioButton_hardclash.Checked = true;
            this.radioButton_hardclash.Location = new System.Drawing.Point(330, 390);
            this.radioButton_hardclash.Name = "radioButton_hardclash";
            this.radioButton_hardclash.Size = new System.Drawing.Size(86, 21);
            this.radioButton_hardclash.TabIndex = 4;
            this.radioButton_hardclash.TabStop = true;
            this.radioButton_hardclash.Text = "硬碰撞检测";
            this.radioButton_hardclash.UseVisualStyleBackColor = true;
            this.radioButton_hardclash.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            //
            // radioButton_softclash
            //
            this.radioButton_softclash.AutoSize = true;
            this.radioButton_softclash.Location = new System.Drawing.Point(330, 418);
            this.radioButton_softclash.Name = "radioButton_softclash";
            this.radioButton_softclash.Size = new System.Drawing.Size(86, 21);
            this.radioButton_softclash.TabIndex = 5;
            this.radioButton_softclash.Text = "软碰撞检测";
            this.radioButton_softclash.UseVisualStyleBackColor = true;
            this.radioButton_softclash.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            //
            // btn_getelements
            //
            this.btn_getelements.Location = new System.Drawing.Point(330, 450);
            this.btn_getelements.Name = "btn_getelements";
            this.btn_getelements.Size = new System.Drawing.Size(86, 25);
            this.btn_getelements.TabIndex = 6;
            this.btn_getelements.Text = "选择图元";
            this.btn_getelements.UseVisualStyleBackColor = true;
            this.btn_getelements.Click += new System.EventHandler(this.button2_Click);
            //
            // import
            //
            this.import.Location = new System.Drawing.Point(426, 450);
            this.import.Name = "import";
            this.import.Size = new System.Drawing.Size(86, 25);
            this.import.TabIndex = 7;
            this.import.Text = "导入";
            this.import.UseVisualStyleBackColor = true;
            this.import.Click += new System.EventHandler(this.import_Click);
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(522, 450);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 25);
            this.button1.TabIndex = 8;
            this.button1.Text = "开始检测";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // openExcelDialog
            //
            this.openExcelDialog.Filter = "Excel文件|*.xlsx";
            this.openExcelDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.OpenExcelDialog_FileOk);
            //
            // toolTip1
            //
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            //
            // UIClashForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 490);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.radioButton_hardclash);
            this.Controls.Add(this.radioButton_softclash);
            this.Controls.Add(this.btn_getelements);
            this.Controls.Add(this.import);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "UIClashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "碰撞检测";
            this.Activated += new System.EventHandler(this.UIClashForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UIClashForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UIClashForm_FormClosed);
            this.Load += new System.EventHandler(this.UIClashForm_Load);
            this.VisibleChanged += new System.EventHandler(this.UIClashForm_VisibleChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
