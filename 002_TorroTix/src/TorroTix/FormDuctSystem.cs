/*
 * A Revit form that takes CAD block and layer choices and builds duct system models from them,
 * with one tab each for equipment, ducts, terminals and accessories. The constructor puts a
 * block-to-family picker control into each of the equipment, terminal and accessory tab panels,
 * each limited to one Revit category. Setting UpApplication then picks the project document, hands
 * it to all three pickers and creates one modeless event wrapper per picker. The picker controls
 * exist from construction on, so UpApplication can only be set after the form is built, and each
 * new set replaces the earlier wrappers.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using CalreRen;
using TorroTix.Common;
using CalreRen;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Mechanical;

namespace TorroTix
{
    /// <summary>
    /// 选择tg cad底图，生成模型
    /// </summary>
    public partial class FormDuctSystem : BRIRODORBaseForm
    {
        /// <summary>
        /// Holds the first open document that is neither a family nor a linked file, or null when
        /// there is none.
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// Picker and event wrapper pairs: equipment here, accessories and terminals in the next
        /// pairs.
        /// </summary>
        private BlockGenElementControl m_SheBeiControl;
        private ModalLessEventWrap m_SheBeimodelLessEvent;
        private BlockGenElementControl m_FuJianControl;
        private ModalLessEventWrap m_FuJianmodelLessEvent;
        private BlockGenElementControl m_FengKouControl;
        private ModalLessEventWrap m_FengKoumodelLessEvent;
        /// <summary>
        /// Not assigned by the UpApplication setter, unlike the three per-picker wrappers.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;
        //当前选择的dwg文件
        private ImportInstance m_dwgInst;
        private int m_buttonClickIndex;          //选择端部边缘线在列表中的索引
        private XYZ m_SideClickPt;               //鼠标第一次选择的风管边缘线的点
        private XYZ m_FittingClickPt;            //选择风管阀门的一个有效点
        private List<string> m_HideLayers;          //顺序保存显示、隐藏的图层名
        //运行类型，生成、快速布局堆叠
        public int RunType { get; set; }

        /// <summary>
        /// Builds the designer layout, then fills each holder panel with its own picker docked to
        /// fill it.
        /// </summary>
        public FormDuctSystem()
        {
            InitializeComponent();
            // The equipment picker offers only mechanical equipment families.
            m_SheBeiControl = new BlockGenElementControl(0, false) { Dock = DockStyle.Fill, FamilyCategory = BuiltInCategory.OST_MechanicalEquipment };
            panel_SheBeiHolder.Controls.Add(m_SheBeiControl);
            // The terminal picker offers only duct terminal families.
            m_FengKouControl = new BlockGenElementControl(0, false) { Dock = DockStyle.Fill, FamilyCategory = BuiltInCategory.OST_DuctTerminal };
            panel_FenKouHolder.Controls.Add(m_FengKouControl);
            // The accessory picker offers only duct accessory families.
            m_FuJianControl = new BlockGenElementControl(0, false) { Dock = DockStyle.Fill, FamilyCategory = BuiltInCategory.OST_DuctAccessory };
            panel_FuJianHolder.Controls.Add(m_FuJianControl);
        }

        /// <summary>
        /// Write-only property. Setting it fixes the working document and gets the modeless
        /// wrappers ready.
        /// </summary>
        public Autodesk.Revit.ApplicationServices.Application UpApplication
        {
            set
            {
                // Example: with a family document and a project open, the family fails the first
                // test, so the project is chosen. With only family documents, m_doc and all three
                // pickers get null.
                m_doc = value.Documents.Cast<Document>().FirstOrDefault(d => !d.IsFamilyDocument && !d.IsLinked);
                // The chained assignment gives all three pickers the same document instance.
                m_SheBeiControl.ActiveDoc = m_FengKouControl.ActiveDoc = m_FuJianControl.ActiveDoc = m_doc;
                // Each wrapper is bound to this form, and setting the property again makes fresh
                // wrappers.
                m_SheBeimodelLessEvent = new ModalLessEventWrap(this);
                m_FengKoumodelLessEvent = new ModalLessEventWrap(this);
                m_FuJianmodelLessEvent = new ModalLessEventWrap(this);
            }
        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tab pages for equipment, ducts, terminals and accessories, in the order declared below.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl_Main;
        private System.Windows.Forms.TabPage tabPage_SheBei;
        private System.Windows.Forms.TabPage tabPage_FenGuan;
        private System.Windows.Forms.TabPage tabPage_FenKou;
        private System.Windows.Forms.TabPage tabPage_FuJian;
        private System.Windows.Forms.Panel panel_SheBeiHolder;
        private System.Windows.Forms.TextBox textBox_SheBeiBlock;
        private System.Windows.Forms.Button button_Shebei;
        private System.Windows.Forms.Button button_FenKou;
        private System.Windows.Forms.TextBox textBox_FenKouBlock;
        private System.Windows.Forms.Button button_FenGuanTextLayer;
        private System.Windows.Forms.TextBox textBox_FenGuanTextLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_GuanJianLayer;
        private System.Windows.Forms.TextBox textBox_GuanJianLayer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_FgAllOffset;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBox_DuctAlignType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel_FenKouHolder;
        private System.Windows.Forms.Panel panel_FuJianHolder;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button button_FuJian;
        private System.Windows.Forms.TextBox textBox_FuJianBlock;
        /// <summary>
        /// Offset choice: one offset for all ducts, or the default offset paired with the default
        /// height box.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_AllOffset;
        private System.Windows.Forms.TextBox textBox_FenGuanMaxLength;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.TextBox textBox_ProgressInfo;
        /// <summary>
        /// Four radio buttons pick how terminals link to ducts; the other two are declared further
        /// down.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton_FenKouLink1;
        private System.Windows.Forms.RadioButton radioButton_FenKouLink0;
        private System.Windows.Forms.TextBox textBox_SideLayer;
        private System.Windows.Forms.Button button_SideLayer;
        private System.Windows.Forms.Label label5;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox_FgDefaultHeight;
        private System.Windows.Forms.RadioButton radioButton_FgDefaultOffset;
        private System.Windows.Forms.TextBox textBox_FgDefaultOffset;
        private System.Windows.Forms.CheckBox checkBox_LinkDuctFitting;
        private System.Windows.Forms.Button button_ClearLayers;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.ToolTip toolTip_StartPt;
        private System.Windows.Forms.ToolTip toolTip_Side;
        private System.Windows.Forms.ToolTip toolTip_GuanJian;
        private System.Windows.Forms.ToolTip toolTip_Text;
        private System.Windows.Forms.Button button_Measure;
        private System.Windows.Forms.RadioButton radioButton_FenKouLink3;
        private System.Windows.Forms.RadioButton radioButton_FenKouLink2;
        /// <summary>
        /// Searchable drop-downs for duct type, system type and level.
        /// </summary>
        private CalreRen.UI.SearchComboBox comboBox_DuctType;
        private CalreRen.UI.SearchComboBox comboBox_SystemType;
        private CalreRen.UI.SearchComboBox comboBox_Level;
    }
}
