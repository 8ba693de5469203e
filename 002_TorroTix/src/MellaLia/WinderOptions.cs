/*
 * Windows Forms dialog that gathers winder stair options in Revit: levels and offsets, run count,
 * dimensions, support and railing types, and a current or new type name. Construction takes the
 * command data and the view's level. Before any user input, it runs two separate transactions on
 * the active document. The first restyles a named stairs subcategory, and the second registers
 * another stairs category through a helper. Each transaction rolls back only its own work on
 * failure, so one can fail while the other still commits. Win32 imports allow keystroke and
 * window-focus calls, and a level predicate matches against the stored view level.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen;
using Revit.SDK.Samples.WinderStairs.CS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MellaLia
{
    public partial class WinderOptions : System.Windows.Forms.Form
    {
        private ExternalCommandData cmdDataForm;
        private string msgForm;
        private ElementSet elementsForm;
        /// <summary>
        /// Static, so every instance of the dialog shares the value, and it persists between
        /// openings for the life of the process.
        /// </summary>
        public static int optionflag = 0;
        private const int CP_NOCLOSE_BUTTON = 512;
        public ExternalEvent _externalEvent;
        public CreateExternalEvent _createExternalEvent;
        /// <summary>
        /// Each handler is paired with the ExternalEvent field below it, one pair with the AB
        /// suffix and one with BC. Revit model changes started from a modeless form have to be
        /// raised through an ExternalEvent to run in a valid API context.
        /// </summary>
        public DrawLine0 drawLineAB;
        public ExternalEvent drawEventAB;
        public DrawLine0 drawLineBC;
        public ExternalEvent drawEventBC;
        private SWinder swinder;
        private Document doc;
        /// <summary>
        /// Starts at -1 until a caller assigns an index.
        /// </summary>
        public int HasRailIndex { get; set; } = -1;

        public int LeftSupportTypeIndex { get; set; }

        public int RightSupportTypeIndex { get; set; }

        public Line Offsetdir { get; set; }

        public List<Level> levelList;

        public List<XYZ> InputPoint;

        private IContainer components;
        private System.Windows.Forms.Button M10Cancel;
        private System.Windows.Forms.Button L10OkCreat;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label L9;
        private System.Windows.Forms.Label R33;
        private System.Windows.Forms.Label L8;
        private System.Windows.Forms.CheckBox checkBox6RightRailing;
        private System.Windows.Forms.CheckBox checkBox5LeftRailing;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label R11;
        private System.Windows.Forms.Label L7RunNum;
        private System.Windows.Forms.Label L5RunHeight;
        private System.Windows.Forms.PictureBox P1Straight;
        public CalreRen.UI.SearchComboBox topRailingTypecombobox;
        public CalreRen.UI.SearchComboBox railingTypecombobox;
        public CalreRen.UI.SearchComboBox supportType;
        private System.Windows.Forms.Label label3Length;
        public System.Windows.Forms.NumericUpDown M7RumNum;
        public System.Windows.Forms.CheckBox checkBox2LeftSupport;
        public System.Windows.Forms.CheckBox checkBox1RightSupport;
        private System.Windows.Forms.GroupBox groupBox6;
        public CalreRen.UI.SearchComboBox currentTypeComboBox;
        public System.Windows.Forms.TextBox newTypeNametextbox;
        public System.Windows.Forms.RadioButton newtyperadio;
        public System.Windows.Forms.RadioButton currenttyperadio;
        public CalreRen.UI.SearchComboBox comboBox2;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.CheckBox checkBox4;
        public System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.GroupBox groupBoxStairParameter;
        public System.Windows.Forms.TextBox R3RailingHeight;
        private System.Windows.Forms.Label label5Width;
        public System.Windows.Forms.Label labelforwidth;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label labelforlength;
        private System.Windows.Forms.Button R4AB;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.TextBox textBox_Width;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label L6RunDepth;
        public System.Windows.Forms.Label labelforsteplengthDepth;
        public System.Windows.Forms.Label labelforstephigh;
        public System.Windows.Forms.TextBox textBox_Height;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.TextBox textBoxBottomOffset;
        private CalreRen.UI.SearchComboBox comboBoxBottomLevel;
        private System.Windows.Forms.TextBox textBoxTopOffset;
        private CalreRen.UI.SearchComboBox comboBoxTopLevel;
        private System.Windows.Forms.Label labelButtomLevel;
        private System.Windows.Forms.Label labelTopLevel;
        private System.Windows.Forms.Label labelTopOffset;
        private System.Windows.Forms.Label label19;

        public Level ViewLevel { get; set; }

        /// <summary>
        /// Stores the command data, builds the controls, records the view level and then applies
        /// the two style transactions. The doc field is assigned only after both have finished, so
        /// it is still null while they run.
        /// </summary>
        public WinderOptions(ExternalCommandData cmdData, string msg, ElementSet elements, Level viewLevel)
        {
            cmdDataForm = cmdData;
            UIApplication application = cmdData.Application;
            UIDocument activeUIDocument = application.ActiveUIDocument;
            InitializeComponent();
            ViewLevel = viewLevel;
            Document document = activeUIDocument.Document;
            // A new Transaction object is created for each step because a committed or rolled-back
            // transaction cannot be started again.
            Transaction transaction = new Transaction(document, "加载楼梯样式文件");
            try
            {
                transaction.Start();
                Category item = document.Settings.Categories.get_Item(BuiltInCategory.OST_Stairs);
                string text = "楼梯类型规格";
                // Picks the first subcategory whose name equals the text exactly. If none matches,
                // category is null, the property set below throws, and the catch rolls the
                // transaction back.
                Category category = (from ee in item.SubCategories.Cast<Category>()
                                     where ee.Name.Equals(text)
                                     select ee).FirstOrDefault();
                // RGB components red 0, green 0, blue 225; the line weight of 3 is applied to
                // projection graphics only.
                Color color = new Color(0, 0, 225);
                category.LineColor = color;
                category.SetLineWeight(3, GraphicsStyleType.Projection);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so construction continues even when the style change
                // fails.
                transaction.RollBack();
            }
            transaction = new Transaction(document, "加载平台规则样式文件");
            try
            {
                transaction.Start();
                // Runs in its own transaction, so a failure here undoes only this registration and
                // leaves the subcategory styling already committed.
                DrawLine0.AddCategory(document, Winder.Bcsx, BuiltInCategory.OST_Stairs);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.RollBack();
            }
            doc = document;
        }

        /// <summary>
        /// Win32 call that synthesizes a keyboard event for the given virtual key; dwFlags selects
        /// key-down or key-up.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        /// <summary>
        /// Win32 call that brings the window with the given handle to the foreground and returns
        /// false if Windows refuses.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Predicate that matches a level to ViewLevel by integer element id. For example, a level
        /// with id 311 matches only when ViewLevel.Id is also 311. A null ViewLevel makes the call
        /// throw.
        /// </summary>
        private bool bhk(Level ee)
        {
            return ee.Id.IntegerValue.Equals(ViewLevel.Id.IntegerValue);
        }
    }
}
