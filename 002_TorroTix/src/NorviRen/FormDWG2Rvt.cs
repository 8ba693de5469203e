/*
 * Declares the state of a Windows Forms dialog whose fields join Revit data with editing controls.
 * Public fields hold the Revit document and application, levels, the imported and host type lists,
 * drawing and auto-pick flags, material names, the placement position, the alignment points and
 * the XML source. Private fields hold the grids, tabs, check boxes, combo boxes and buttons, and
 * the grid columns that set each grid's cell kinds. Nothing here gives a field a starting value,
 * so reference fields start null, bools false and numbers zero until something assigns them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using CalreRen.UI;
using ColumnType = XMLDatas.ColumnType;

namespace NorviRen
{
    public partial class FormDWG2Rvt : System.Windows.Forms.Form
    {
        /// <summary>
        /// wallTypes is typed as IList, unlike the List fields that follow, so code reading it gets
        /// only the IList members, not List-only ones such as AddRange or Sort.
        /// </summary>
        public IList<ImportWallType> wallTypes;
        /// <summary>
        /// ColumnType is XMLDatas.ColumnType through the using alias at the top, not a type looked
        /// up among the other imported namespaces.
        /// </summary>
        public List<ColumnType> columnTypes;
        public List<BeamType> beamTypes;
        public List<WindowType> windowTypes;
        public List<DoorType> doorTypes;
        public List<DoorWindowType> doorWindowTypes;
        /// <summary>
        /// These two ints sit beside the Level fields and the mLevels list, but nothing here links
        /// an int to an entry of mLevels; each starts at zero until assigned.
        /// </summary>
        public int mSelectUpLevel;
        public int mSelectBottomLevel;
        public Level mTopLevel;
        public Level mBottomLevel;
        public List<Level> mLevels;
        public bool automaticPickTypeColumn;
        public bool automaticPickTypeDoor;
        public bool automaticPickTypeWindow;
        public bool automaticPickTypeDoorWindow;
        public bool automaticPickTypeBeam;
        /// <summary>
        /// doc is unset until assigned, so code that queries the Revit document through it needs an
        /// assignment first.
        /// </summary>
        public Document doc;
        /// <summary>
        /// The host lists hold Element, the Revit base class, so code that needs type-specific
        /// members must cast each entry.
        /// </summary>
        public IList<Element> hostWallTypes;
        public IList<Element> hostColumnTypes;
        public IList<Element> hostBeamTypes;
        public IList<Element> hostDoorTypes;
        public IList<Element> hostWindowTypes;
        public IList<Element> hostDoorWindowTypes;
        //DWG
        public bool drawGrid;
        /// <summary>
        /// These draw flags all start false, so an option stays off until code sets its flag.
        /// </summary>
        public bool drawRoom;
        public bool drawWall;
        public bool drawColumn;
        public bool drawWindowDoor;
        public bool drawBeam;
        public bool drawSuspirous;
        public bool drawShowBeamInfo;
        public bool drawRedBeam50;
        public bool createJiegouColumn;
        /// <summary>
        /// beamOffSet is a plain double that carries no unit; its value starts at zero.
        /// </summary>
        public double beamOffSet;
        public string columnMaterial;
        public string beamKLMaterial;
        public string beamLLMaterial;
        public string wallColMaterial;
        /// <summary>
        /// positionX and positionY are separate doubles next to the positionMode flag, which itself
        /// starts false.
        /// </summary>
        public bool positionMode;
        public double positionX;
        public double positionY;
        public Autodesk.Revit.UI.UIApplication mUIApp;
        public bool mArchStr;
        public bool mCadMode;
        public ComponentType comType;
        /// <summary>
        /// Maps string keys to string values, so any width stored here is text and must be parsed
        /// before arithmetic.
        /// </summary>
        public Dictionary<string, string> wallTypeWidthDic;
        /// <summary>
        /// Static, so a single FormPreviewDWG reference is shared by every FormDWG2Rvt instance and
        /// stays set after a given form closes, unless code clears it.
        /// </summary>
        public static FormPreviewDWG mFormDWG;
        /// <summary>
        /// Two separate strings, so the content string is not updated when the path string changes;
        /// each must be assigned on its own.
        /// </summary>
        public string xmlFileFull;
        public string xmlFileContent;
        /// <summary>
        /// The two alignment points are Revit XYZ values, one named for the DWG side and one for
        /// the Revit side.
        /// </summary>
        public XYZ ptDWGAlignPt;
        public XYZ ptRevitAlign;
        /// <summary>
        /// xDoc is unset until assigned and nothing here links it to the XML path or content
        /// strings.
        /// </summary>
        public XmlDocument xDoc;
        // others
        private IContainer components;
        /// <summary>
        /// Each grid's cell kinds come from the column fields declared after it.
        /// </summary>
        private DataGridView DGVWallType;
        private DataGridView DGVColumnType;
        private DataGridView DGVDoorType;
        private DataGridView DGVWindowType;
        private Button btnOK;
        private Button btnCancel;
        private DataGridView DGVDoorWindowType;
        private TabControl tabTypes;
        private TabPage tabPageWall;
        private TabPage tabPageColumn;
        private TabPage tabPageDoorWindow;
        private TabPage tabPageDW;
        private ComboBox CBBottomLevel;
        private ComboBox CBTopLevel;
        private Label label3;
        private Label label2;
        private CheckBox chkGrid;
        private CheckBox chkRoom;
        private DataGridViewTextBoxColumn doorWidth;
        private DataGridViewTextBoxColumn doorHeight;
        private DataGridViewTextBoxColumn windowWidth;
        private DataGridViewTextBoxColumn windowHeight;
        private DataGridViewTextBoxColumn MLCBH;
        /// <summary>
        /// The declared column type decides the cell kind, not the name: dataGridViewTextBoxColumn4
        /// is a combo box column.
        /// </summary>
        private DataGridViewComboBoxColumn dataGridViewTextBoxColumn4;
        private Label labelTillRemind;
        private TabPage tabPageBeam;
        private DataGridView DGVBeamType;
        private CheckBox chkWall;
        private CheckBox chkColumn;
        private CheckBox chkWindowDoor;
        private CheckBox chkBeam;
        private Label label4;
        private TextBox tbBeamOffset;
        private Label label5;
        private CheckBox chkJiegou;
        private Button btnAssignWallType;
        private ComboBox cbWallTypes;
        private Label LabelWallMuliSelect;
        private CheckBox cbSuspicious;
        private ComboBox cbColConDegee;
        private Label labelColumnConcrete;
        private ComboBox cbBeamKLConDegee;
        private Label labelBeamConcrete;
        private ComboBox cbBeamLLConDegee;
        private Label labelLLBeamConcrete;
        private Label label12;
        private RadioButton rbCoordinates;
        private RadioButton rbPick;
        private TextBox tbX;
        private Label labelX;
        private Label labelY;
        private TextBox tbY;
        private GroupBoxRound gbPosition;
        private ToolTip toolTip1;
        private Button btnReplace;
        private GroupBoxRound gbStr;
        private CheckBox cbShowBeamInfo;
        private Label label15;
        private TextBox textBox1;
        private Label label16;
        private TextBox tb;
        private Button btnBeamFamily;
        private Label labelBeamFamily;
        private Label labelColumnFamily;
        private Button btnColumnFamily;
        private ComboBox cmbDoorBatchFamily;
        private Label label1WinFamily;
        private Button btnAssignDoorType;
        private ComboBox cmbWindowBatchFamily;
        private Label labelDoorFamily;
        private Button btnAssignWindowType;
        private Label label6;
        private Label label21;
        private CheckBox cbSuspiciousRed;
        private Button btnDisplayCAD;
        private ComboBox cbWallConDegee;
        private Label label1;
        private DataGridViewTextBoxColumn CoreWidth;
        private DataGridViewTextBoxColumn wallMaterial;
        private DataGridViewComboBoxColumn WallType;
        /// <summary>
        /// Check box columns give each row a bool cell, and button columns give each row a
        /// clickable cell.
        /// </summary>
        private DataGridViewCheckBoxColumn Output;
        private DataGridViewButtonColumn DWGPosWall;
        private DataGridViewTextBoxColumn sectionShape;
        private DataGridViewTextBoxColumn colWidth;
        private DataGridViewTextBoxColumn colDepth;
        private DataGridViewTextBoxColumn material;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colType;
        private DataGridViewButtonColumn DWGPos;
        private DataGridViewCheckBoxColumn OutputCol;
        private DataGridViewTextBoxColumn width;
        private DataGridViewTextBoxColumn height;
        private DataGridViewTextBoxColumn DBH;
        private DataGridViewComboBoxColumn doorType;
        private DataGridViewButtonColumn ShowInDoorDWG;
        private DataGridViewCheckBoxColumn OutputDoor;
        /// <summary>
        /// dataGridViewComboBoxColumn1 is a text box column despite its name, and
        /// dataGridViewTextBoxColumn2 just below is a combo box column.
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn WBH;
        private DataGridViewComboBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn Sill;
        private DataGridViewButtonColumn ShowWinInDWG;
        private DataGridViewCheckBoxColumn OutputWindow;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn Height2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewButtonColumn ShowInDWG;
        private DataGridViewCheckBoxColumn OutputBeam;
    }
}
