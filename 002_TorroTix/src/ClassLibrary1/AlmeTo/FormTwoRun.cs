using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using CalreRen.UI;
using System.Reflection.Emit;
using System.Windows.Media;
using Color = System.Drawing.Color;
using System.Windows;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace ClassLibrary1.AlmeTo
{
    /// <summary>
    /// Windows Forms dialog for two-flight stair input. Most controls are private fields, so code
    /// outside the form reaches the entered values through the public controls or the internal
    /// TwoRunData property.
    /// </summary>
    public class FormTwoRun : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// 用于调用Application
        /// </summary>
        private UIApplication uiapp;

        /// <summary>
        /// 结果提示
        /// </summary>
        private FormResultTip tip;

        /// <summary>
        /// 左转一跑的预览图片
        /// </summary>
        private Image imageRight;

        /// <summary>
        /// 右转一跑的预览图片
        /// </summary>
        private Image imageLeft;

        /// <summary>
        /// 界面对应的类
        /// </summary>
        internal TwoRunData TwoRunData { get; set; }

        /// <summary>
        /// 记录页面是否加载完成
        /// </summary>
        private bool isFormLoad;

        /// <summary>
        /// 当边跑的楼梯宽度或平台宽改变
        /// </summary>
        private bool isBCChange;

        /// <summary>
        /// 当边跑的踏步深或平台宽改变
        /// </summary>
        private bool isDChange;

        /// <summary>
        /// Holds the form's non-visual components, which are disposed along with this container
        /// when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.PictureBox pictureBoxTwoRunPreview;
        private System.Windows.Forms.Button buttonUiSelect;
        private System.Windows.Forms.CheckBox checkBoxHideForm;
        /// <summary>
        /// Public, unlike most controls here, so code outside the form can read or change it.
        /// Renaming it or narrowing its access affects any such caller.
        /// </summary>
        public System.Windows.Forms.Label labelAC;
        public System.Windows.Forms.Label label1;
        /// <summary>
        /// There are two separate ToolTip components because a ToolTip's delay and display settings
        /// apply to every control it serves. Keeping them apart lets each group of buttons be tuned
        /// on its own.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip_Measure;
        private System.Windows.Forms.ToolTip toolTip_PickCad;
        /// <summary>
        /// WinForms makes radio buttons that share a parent container mutually exclusive, so
        /// checking one turning direction clears the other. Placing them in different containers
        /// would allow both to be checked at once.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonACLeft;
        private System.Windows.Forms.RadioButton radioButtonACRight;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabPage tabPage_BeamColumnRailing;
        private GroupBoxRound groupBoxRailing;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_TopRailingHeight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxRailingTypes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_TopRailType;
        private System.Windows.Forms.CheckBox checkBoxRailingInside;
        private System.Windows.Forms.CheckBox checkBoxRailingOutside;
        private GroupBoxRound groupBox_Beam;
        private System.Windows.Forms.CheckBox checkBox_FirstBeamBH;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBox_FirstBeamH;
        private System.Windows.Forms.TextBox textBox_FirstBeamB;
        private System.Windows.Forms.CheckBox checkBox_SecondBeamBH;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox_SecondBeamH;
        private System.Windows.Forms.TextBox textBox_SecondBeamB;
        private System.Windows.Forms.CheckBox checkBox_SideBeamBH;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_SideBeamH;
        private System.Windows.Forms.TextBox textBox_SideBeamB;
        private System.Windows.Forms.RadioButton radioButton_SecondBeamLandEd;
        private System.Windows.Forms.RadioButton radioButton_FirstBeamLandSt;
        private System.Windows.Forms.Button buttonMeasureFirstBeamDis;
        private System.Windows.Forms.Button buttonMeasureSecondBeamDis;
        private System.Windows.Forms.ComboBox comboBox_SideBeamType;
        private System.Windows.Forms.ComboBox comboBox_SecondBeamType;
        /// <summary>
        /// Public like the labels above, so code outside the form can fill in or read these beam
        /// distances and toggles directly.
        /// </summary>
        public System.Windows.Forms.TextBox textBox_SecondBeamDis;
        public System.Windows.Forms.TextBox textBox_FirstBeamDis;
        public System.Windows.Forms.CheckBox checkBox_SecondBeam;
        public System.Windows.Forms.CheckBox checkBox_FirstBeam;
        private System.Windows.Forms.ComboBox comboBox_FirstBeamType;
        public System.Windows.Forms.CheckBox checkBox_SideBeam;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.RadioButton radioButton_SecondBeamDisH;
        private System.Windows.Forms.RadioButton radioButton_FirstBeamDisG;
        private GroupBoxRound groupBox_Column;
        private System.Windows.Forms.CheckBox checkBox_SecondColumnBH;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox textBox_SecondColumnH;
        private System.Windows.Forms.TextBox textBox_SecondColumnB;
        private System.Windows.Forms.CheckBox checkBox_FirstColumnBH;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox textBox_FirstColumnH;
        private System.Windows.Forms.TextBox textBox_FirstColumnB;
        private System.Windows.Forms.ComboBox comboBox_FirstColumnAlign;
        private System.Windows.Forms.ComboBox comboBox_SecondColumnAlign;
        public System.Windows.Forms.CheckBox checkBox_SecondColumn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBox_SecondColumnType;
        public System.Windows.Forms.CheckBox checkBox_FirstColumn;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_FirstColumnType;
        private System.Windows.Forms.TabPage tabPage_stairs;
        private System.Windows.Forms.ComboBox comboBox_FloorType;
        private GroupBoxRound groupBoxSize;
        /// <summary>
        /// These size text boxes are public, so code outside the form can read them or write values
        /// into them directly.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxStepWidth;
        private System.Windows.Forms.Button button_RunWidth;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        public System.Windows.Forms.TextBox textBoxWellWidth;
        public System.Windows.Forms.TextBox textBoxStepWidth2;
        public System.Windows.Forms.TextBox textBox_LandLenthCE;
        private System.Windows.Forms.Button button_LandLenth;
        private System.Windows.Forms.Button button_WellWidth;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        public System.Windows.Forms.TextBox textBoxStepWidth1;
        private System.Windows.Forms.CheckBox checkBox_NotSameWidth;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelWellWidth;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox comboBoxStairsTypes;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_MeasureStepDeep;
        public System.Windows.Forms.TextBox textBoxLandingWidthBC;
        private System.Windows.Forms.Button button_MeasureLandWidth;
        private System.Windows.Forms.Button buttonMeasureFirstSecondDis;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBoxStepDeep;
        public System.Windows.Forms.TextBox textBox_FirstSecondDis;
        private System.Windows.Forms.Label labelStepDeep;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labelLandingWidth;
        private GroupBoxRound groupBoxConstraint;
        private System.Windows.Forms.TextBox textBox_SecondSteepHeight;
        private System.Windows.Forms.TextBox textBox_FirstSteepHeight;
        private System.Windows.Forms.TextBox textBox_SteepCount;
        private System.Windows.Forms.TextBox textBox_SteepHeight;
        private System.Windows.Forms.TextBox textBoxBottomOffset;
        private System.Windows.Forms.ComboBox comboBoxBottomLevel;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox checkBox_NotSameHeight;
        private System.Windows.Forms.TextBox textBoxTopOffset;
        private System.Windows.Forms.TextBox textBoxSecondRunStepNum;
        private System.Windows.Forms.TextBox textBox_LandDisBottom;
        private System.Windows.Forms.ComboBox comboBoxTopLevel;
        private System.Windows.Forms.TextBox textBoxFirstRunStepNum;
        private System.Windows.Forms.Label labelBottomOffset;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labelFirstRunStepNum;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label labelSecondRunStepNum;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label labelButtomLevel;
        private System.Windows.Forms.Label labelTopLevel;
        private System.Windows.Forms.Label labelTopOffset;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label labelStairsType;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.GroupBox groupBox2;

        /// <summary>
        /// The Win32 keybd_event call synthesizes a keystroke in the system input stream. It
        /// reaches whichever window holds keyboard focus, which need not be this form. SetLastError
        /// lets Marshal.GetLastWin32Error read the error code after the call. It is public and
        /// static, so it can be called without a form instance.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
    }
}
