/*
 * Builds a dialog over the open Revit document that shows families or element types in a tree
 * beside a ReoGrid worksheet, and holds the nested record types used for rows and attributes. Each
 * of the three constructors takes a different source: types and built-in categories gathered into
 * alllist, element types grouped by family name, or family symbols grouped by family. The last two
 * store the Revit object in each tree node's Tag, then call SetReoGrid, SheetBinding and
 * DialogOpened in that order. Every constructor wraps a TypeEditorEvent holding this form in an
 * ExternalEvent.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;
using CalreRen.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.Graphics;

namespace FamilyPropertiesManagement
{
    public partial class FormFamilyPropertiesManagement : BRIRODORBaseForm
    {


        #region 私有变量
        Font font = UiStyle.UIFont;
        private UIDocument uiDoc;
        Document doc;
        List<string> list;                      //当前树状列图中的类型集合
        List<TreeNode> treenodelist;            //树状列表的根级集合
        Worksheet workset;
        TreeNode t;
        /// <summary>
        /// Only the element-type constructor creates this list.
        /// </summary>
        private List<ElementId> DeletIDs;
        public Dictionary<string, ElementId> DeletIDlist = new Dictionary<string, ElementId>();

        #region 类
        /// <summary>
        /// 工作表专用类
        /// </summary>
        public class WorksheetData
        {
            public bool isSysType { get; set; }             //判断是否是系统类型
            public string sheetName { get; set; }           //工作表名字
            public int row { get; set; }                    //工作表记录数量标记
            public int column { get; set; }                 //工作表记录数量标记
            public List<string> paname;                     //属性名字列表
            public List<string> tag1;                       //标记1
            public List<string> tag2;                       //标记2
            public List<List<string>> datastr;          //工作表记录数据
        }
        public enum DataType
        {
            Normal,//正常显示
            Delet,//删除
            Copy, //复制
        }
        //工作表记录类
        public partial class FamilyTypeData
        {
            public bool isRead;//是否为只读
            public bool iScopy; //是否复制
            public DataType dataType;//数据类型
            public DataTy Dataty { get; set; }
            public Type type { get; set; }
            public BuiltInCategory builtInCategory { get; set; }
            /// <summary>
            /// BatchRename writes this current name into column 0 of the record's row.
            /// </summary>
            public string name { get; set; }
            /// <summary>
            /// BatchRename compares name against this value and colours the cell red when they
            /// differ, black when they match.
            /// </summary>
            public string Orname { get; set; }
            public string Category { get; set; }
            public int count { get; set; }
            public string FamilyName { get; set; }
            public ElementId TypeId { get; set; }
            public List<AttributeData> atlist { get; set; }
            public ElementId id { get; set; }
        }
        //属性记录类
        public class AttributeData
        {
            public bool isF { get; set; }
            public string name { get; set; }
            public Parameter Parameter { get; set; }
            public double AsDouble { get; set; }
            public double orValue { get; set; }
            public StorageType StorageType { get; set; }
        }
        public enum DataTy
        {
            type,
            built
        }
        /// <summary>
        /// ReoGrid的子类
        /// </summary>
        public class MyReoGrid : ReoGridControl
        {
        }
        /// <summary>
        /// 组合框绑定类
        /// </summary>
        class MyList
        {
            public MyList(string text, int v)
            {
                Text = text;
                V = v;
            }

            /// <summary>
            /// Both values are fixed at construction because the properties have only getters.
            /// </summary>
            public string Text { get; }
            public int V { get; }
        }
        public partial class TypeEditorEvent : IExternalEventHandler
        {
            FormFamilyPropertiesManagement formFamilyPropertiesManagement;
            /// <summary>
            /// Each constructor creates one handler, passing the form itself, and wraps it with
            /// ExternalEvent.Create.
            /// </summary>
            public TypeEditorEvent(FormFamilyPropertiesManagement formFamilyPropertiesManagement)
            {
                this.formFamilyPropertiesManagement=formFamilyPropertiesManagement;
            }
        }
        #endregion
        public Dictionary<string, WorksheetData> sheetData;     //暂存工作表数据的字典索引      //key 工作表的工作表+类型名字
        private TreeNode before;
        /// <summary>
        /// BatchRename reads this node's Tag as the list of row records and assigns the list back
        /// after renaming.
        /// </summary>
        private TreeNode SelectNode;
        private List<FamilyTypeData> alllist;     //记录一个表格的所有数据
        public List<FamilyTypeData> AllList;      //各个表格的记录数据
        public List<FamilyTypeData> Deletlist;    //删除的列表
        public bool ISshow;                        //判断正在编辑的是否是被选中的
        TypeEditorEvent typeEditorEvent;            //修改实例事件
        /// <summary>
        /// Created from typeEditorEvent in every constructor.
        /// </summary>
        ExternalEvent ExternalEvent;

        List<ElementType> ReturnTypelist;
        List<FamilySymbol> ReturnFamilySylist;
        private List<TreeNode> alltreelist;
        private bool isBool;
        public bool mCallerWithinCommand;
        #endregion
        #region 控件
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button bt_ok;
        private System.Windows.Forms.Button bt_cancle;
        private System.Windows.Forms.Button bt_copy;
        private System.Windows.Forms.Button bt_delet;
        private System.Windows.Forms.TreeView tre_arch;
        private MyReoGrid reo_arch;
        private SearchComboBox cb_Searchbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_clear;
        private System.Windows.Forms.Button bt_match;
        private System.Windows.Forms.Label label2;
        #endregion
        #region 构造器
        /// <summary>
        /// Builds no tree: each Type goes to GetTypeSymbol and each BuiltInCategory to
        /// GetFamilySymbol, both given familyName and appending to alllist by ref. The size is set
        /// after SetReoGrid, and SheetBinding is not called.
        /// </summary>
        public FormFamilyPropertiesManagement(UIDocument uiDoc, List<Type> typelist, List<BuiltInCategory> built, string familyName)
        {
            InitializeComponent();
            this.uiDoc=uiDoc;
            this.Text="族相关属性";
            doc=uiDoc.Document;
            reo_arch=new MyReoGrid();

            sheetData=new Dictionary<string, WorksheetData>();
            alllist=new List<FamilyTypeData>();
            AllList=new List<FamilyTypeData>();              //各个表格的记录数据
            Deletlist=new List<FamilyTypeData>();
            list=new List<string>();
            treenodelist=new List<TreeNode>();
            ISshow=false;
            typeEditorEvent=new TypeEditorEvent(this);
            ExternalEvent=ExternalEvent.Create(typeEditorEvent);
            foreach (Type type in typelist)
            {
                GetTypeSymbol(type, familyName, ref alllist);
            }
            foreach (BuiltInCategory builtInCategory in built)
            {
                GetFamilySymbol(builtInCategory, familyName, ref alllist);
            }
            SetReoGrid(reo_arch);
            this.Width=840;
            this.Height=660;
            DialogOpened(this);
        }
        /// <summary>
        ///  树状列表传递构造器
        /// </summary>
        /// <param name="uiDoc"></param>   
        public FormFamilyPropertiesManagement(UIDocument uiDoc, List<ElementType> elementType)
        {
            InitializeComponent();
            this.uiDoc=uiDoc;
            StartPosition=FormStartPosition.CenterParent;
            this.Text="族相关属性";
            this.Width=840;
            this.Height=660;
            ISshow=false;
            reo_arch=new MyReoGrid();
            sheetData=new Dictionary<string, WorksheetData>();
            alllist=new List<FamilyTypeData>();
            AllList=new List<FamilyTypeData>();              //各个表格的记录数据
            Deletlist=new List<FamilyTypeData>();
            list=new List<string>();
            treenodelist=new List<TreeNode>();
            DeletIDs=new List<ElementId>();
            #region 定义事件
            typeEditorEvent=new TypeEditorEvent(this);
            ExternalEvent=ExternalEvent.Create(typeEditorEvent);

            #endregion
            // list[i] holds the family name of elementType[i], so the loop below uses the same
            // index to link name and type.
            foreach (ElementType item in elementType)
            {
                list.Add(item.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString());
            }
            // With no element types the constructor stops here, so the grid and tree are never set
            // up and DialogOpened is not called.
            if (list.Count<=0)
            {
                return;
            }
            for (int i = 0; i<list.Count; i++)
            {
                TreeNode treeNode = new TreeNode();
                treeNode.Text=list[i];
                // Duplicates are never added, so this count is 0 or 1. A repeated family name
                // overwrites that node's Tag and image, so each node ends up with the last type of
                // its family. For example, types A1 and A2 of family A, then B1 of family B, give
                // node A tagged A2 and node B tagged B1.
                if (treenodelist.Where(r => r.Text==treeNode.Text).Count()==1)
                {
                    treenodelist.Where(r => r.Text==treeNode.Text).First().Tag=(elementType[i]);
                    treenodelist.Where(r => r.Text==treeNode.Text).First().SelectedImageIndex=treenodelist.Where(r => r.Text==treeNode.Text).First().Nodes.GetTreeImgIndex(elementType[i].GetType().Name);
                    continue;
                }
                treeNode.Tag=elementType[i];
                // The selected image index is chosen from the runtime class name of the element
                // type.
                var s = treeNode.Nodes.GetTreeImgIndex(elementType[i].GetType().Name);
                treeNode.SelectedImageIndex=s;
                treenodelist.Add(treeNode);
            }
            #region 检测数据
            if (treenodelist.Count<=0)
            {
                return;
            }
            #endregion
            #region 树状列表加载
            // The family nodes go to CreateCopyDirectoryNode, and the single node it returns is
            // added at the top level; ExpandAll then opens every level.
            this.tre_arch.Nodes.Add(CreateCopyDirectoryNode(treenodelist));

            this.tre_arch.ExpandAll();
            #endregion
            // Same order as the family-symbol constructor: the grid is set up first, then the tree
            // is bound to it, then DialogOpened runs.
            SetReoGrid(reo_arch);
            SheetBinding(tre_arch);
            DialogOpened(this);
        }

        /// <summary>
        /// 族为null   打开窗口
        /// </summary>
        public FormFamilyPropertiesManagement(UIDocument uiDoc, List<FamilySymbol> familylist)
        {
            InitializeComponent();
            this.Text="族相关属性";
            this.Width=840;
            this.Height=660;
            this.uiDoc=uiDoc;
            this.StartPosition=FormStartPosition.CenterParent;
            typeEditorEvent=new TypeEditorEvent(this);       //定义事件
            ExternalEvent=ExternalEvent.Create(typeEditorEvent);
            list=new List<string>();
            treenodelist=new List<TreeNode>();

            // Holds one family name per symbol in input order, with repeats included.
            foreach (FamilySymbol item in familylist)
            {
                list.Add(item.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString());
            }

            foreach (FamilySymbol item in familylist)
            {
                TreeNode tree = new TreeNode();
                tree.Text=item.get_Parameter(BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString();
                if (treenodelist.Where(r => r.Text==tree.Text).Count()==1)
                {
                    continue;
                }
                tree.Tag=item.Family;
                treenodelist.Add(tree);
            }
            reo_arch=new MyReoGrid();
            // The listener is attached to the worksheet that is current right after the control is
            // created.
            reo_arch.CurrentWorksheet.CellDataChanged+=new EventHandler<CellEventArgs>(sheet_DataChang);     //工作表监听事件


            sheetData=new Dictionary<string, WorksheetData>();
            alllist=new List<FamilyTypeData>();
            AllList=new List<FamilyTypeData>();              //各个表格的记录数据
            #region 树状列表加载
            // Every root node gets a child copy of every root node, itself included, carrying the
            // same text and Tag. For roots A and B, each of A and B gains children A and B.
            for (int i = 0; i<treenodelist.Count; i++)
            {
                #region 树状列表加载

                for (int j = 0; j<treenodelist.Count; j++)
                {

                    TreeNode noded = new TreeNode();
                    noded.Text=treenodelist[j].Text;

                    noded.Tag=treenodelist[j].Tag;
                    // Nodes.Find matches children by their Name key. On a match, only that child's
                    // Tag is refreshed and no new child is added.
                    if (treenodelist[i].Nodes.Find(noded.Text, false).Length!=0)
                    {
                        treenodelist[i].Nodes.Find(noded.Text, false)[0].Tag=noded.Tag;
                        continue;
                    }
                    treenodelist[i].Nodes.Add(noded);
                }

                #endregion

            }
            this.tre_arch.Nodes.Add(CreateCopyDirectoryNode(treenodelist));
            this.tre_arch.ExpandAll();
            #endregion
            SetReoGrid(reo_arch);
            SheetBinding(tre_arch);
            DialogOpened(this);
        }
        #endregion
        /// <summary>
        /// Runs only while ISshow is set and SelectNode's Tag holds the record list. It opens
        /// FormBatchName modally on the records behind the selected rows. When that dialog closes,
        /// it writes their names back into column 0 of the workset field rather than inst. It
        /// always returns false.
        /// </summary>
        bool BatchRename(Worksheet inst, RangePosition range)
        {
            if (ISshow)
            {
                int startRow = range.Row;
                int endRow = range.EndRow;

                // When the range reports a start after its end, both bounds become range.Row, so
                // only that single row is handled.
                if (startRow>endRow)
                {
                    endRow=startRow;
                    startRow=range.Row;
                }

                // Worksheet row r shows record r-1 of this list; row 0 has no record.
                List<FamilyTypeData> family = SelectNode.Tag as List<FamilyTypeData>;



                List<FamilyTypeData> ls =
                    new List<FamilyTypeData>();
                for (int r2 = startRow; r2<=endRow; r2++)
                {
                    // Rows whose record index falls outside the list are skipped. For rows 2 to 4
                    // over 3 records, indexes 1 and 2 are taken and row 4 (index 3) is dropped.
                    if (r2-1>=0&&r2-1 < family.Count)
                    {
                        ls.Add(family[r2-1]);
                    }
                }

                FormBatchName formBatchName = new FormBatchName(ls);

                // ShowDialog blocks until the rename dialog closes, so the loop below reads the
                // names as that dialog left them in the shared record objects.
                formBatchName.ShowDialog();
                for (int r2 = startRow; r2<=endRow; r2++)
                {
                    if (r2-1>=0&&r2-1 < family.Count)
                    {
                        string st0 =
                            family[r2-1].name;
                        string st1 =
                            family[r2-1].Orname;
                        // The same row bounds and index guard as above keep each cell paired with
                        // the record that was passed to the dialog.
                        workset[r2, 0]=st0;
                        if (st0==st1)
                        {
                            workset.Cells[r2, 0].Style.TextColor=SolidColor.Black;
                        }
                        else
                        {
                            workset.Cells[r2, 0].Style.TextColor=SolidColor.Red;
                        }
                    }
                }
                SelectNode.Tag=family;
                // Clearing the flag makes any later call a no-op until ISshow is set again.
                ISshow=false;
            }
            return false;
        }
    }
}
