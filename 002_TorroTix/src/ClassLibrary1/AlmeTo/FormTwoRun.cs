/*
 * A two-run stair dialog for Revit: the constructor builds the controls, attaches the handlers,
 * then fills combo boxes from the TwoRunData dictionaries and sets default values. TwoRunData is
 * the shared state: FillData reads its name-keyed dictionaries, ReadData writes every parsed input
 * back into it, and the pick button stores a picked start point in it. Pressing OK parses the
 * inputs and, only when they pass, raises the ExternalEvent held by TwoRunData, so the model work
 * runs in Revit's API context while the dialog can stay open for another run.
 */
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
    /// The form keeps no stair values of its own beyond control state; everything that leaves the
    /// dialog goes through the TwoRunData instance passed to the constructor, so the caller and the
    /// event handler see the same object.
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
        /// Owns the two ToolTip components, so they are released by Dispose together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.PictureBox pictureBoxTwoRunPreview;
        private System.Windows.Forms.Button buttonUiSelect;
        private System.Windows.Forms.CheckBox checkBoxHideForm;
        public System.Windows.Forms.Label labelAC;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip_Measure;
        private System.Windows.Forms.ToolTip toolTip_PickCad;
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
        /// Shared run width used for both runs while checkBox_NotSameWidth is unchecked;
        /// textBoxStepWidth1 and textBoxStepWidth2 take over when it is checked.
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
        /// <summary>
        /// Read only when checkBox_NotSameHeight is checked; otherwise the second run copies the
        /// first run's step height in ReadData.
        /// </summary>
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
        /// Order matters: InitializeComponent creates the controls, so the handlers and FillData
        /// can only run after it, and isFormLoad turns true only once FillData has set every
        /// default.
        /// </summary>
        public FormTwoRun(TwoRunData twoRunData)
        {
            this.TwoRunData = twoRunData;
            this.uiapp = twoRunData.UiApp;
            // Before this call every control field is null, so attaching a handler or setting text
            // earlier would throw NullReferenceException.
            InitializeComponent();
            this.Text = "双跑楼梯";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonUiSelect.Click += new System.EventHandler(this.buttonUiSelect_Click);
            // Only the right-turn button is subscribed; both turn buttons sit in groupBox2, so
            // checking either one flips the right button's Checked and raises this event. During
            // FillData the right button is already unchecked, so checking the left one does not
            // fire it, and the preview image stays unset until the user changes the turn.
            this.radioButtonACRight.CheckedChanged += new System.EventHandler(this.radioButtonAC_CheckedChanged);
            this.checkBox_NotSameWidth.CheckedChanged += new System.EventHandler(this.checkBox_NotSameWidth_CheckedChanged);
            this.checkBox_NotSameHeight.CheckedChanged += new System.EventHandler(this.checkBox_NotSameHeight_CheckedChanged);
            FillData();
            isFormLoad = true;
        }

        /// <summary>
        /// 填充下拉框与默认值（毫米）
        /// </summary>
        private void FillData()
        {
            FillComboBox(comboBoxStairsTypes, TwoRunData.StairsTypes?.Keys);
            FillComboBox(comboBoxBottomLevel, TwoRunData.Levels?.Keys);
            FillComboBox(comboBoxTopLevel, TwoRunData.Levels?.Keys);
            // With two or more levels the top level defaults to the second entry, so bottom and
            // top differ at start; with only one level both combo boxes select the same level.
            if (comboBoxTopLevel.Items.Count > 1)
                comboBoxTopLevel.SelectedIndex = 1;
            FillComboBox(comboBoxRailingTypes, TwoRunData.RailingTypes?.Keys);
            FillComboBox(comboBox_TopRailType, TwoRunData.TopRailTypeDic?.Keys);
            FillComboBox(comboBox_FloorType, TwoRunData.FloorTypeDic?.Keys);
            FillComboBox(comboBox_FirstBeamType, TwoRunData.BeamSymbolDic?.Keys);
            FillComboBox(comboBox_SecondBeamType, TwoRunData.BeamSymbolDic?.Keys);
            FillComboBox(comboBox_SideBeamType, TwoRunData.BeamSymbolDic?.Keys);
            FillComboBox(comboBox_FirstColumnType, TwoRunData.ColumnSymbolDic?.Keys);
            FillComboBox(comboBox_SecondColumnType, TwoRunData.ColumnSymbolDic?.Keys);
            textBoxBottomOffset.Text = "0";
            textBoxTopOffset.Text = "0";
            textBoxStepWidth.Text = "1200";
            textBoxStepWidth1.Text = "1200";
            textBoxStepWidth2.Text = "1200";
            textBoxWellWidth.Text = "100";
            textBoxLandingWidthBC.Text = "1200";
            textBoxStepDeep.Text = "260";
            textBox_FirstSteepHeight.Text = "150";
            textBox_SecondSteepHeight.Text = "150";
            textBoxFirstRunStepNum.Text = "11";
            textBoxSecondRunStepNum.Text = "11";
            textBox_LandDisBottom.Text = "1650";
            textBox_FirstSecondDis.Text = "0";
            textBox_TopRailingHeight.Text = "900";
            // Matches the start state of checkBox_NotSameWidth (unchecked), so the per-run width
            // boxes start disabled and the shared width box stays enabled, as the handler would
            // set them.
            textBoxStepWidth1.Enabled = textBoxStepWidth2.Enabled = false;
            textBox_SecondSteepHeight.Enabled = false;
            // This also sets TwoRunData.IsRightAC indirectly only if the user later toggles;
            // ReadData reads radioButtonACRight again anyway.
            radioButtonACLeft.Checked = true;
        }

        /// <summary>
        /// Appends the names in the dictionary's key order without clearing the list, so calling it
        /// twice on one combo box duplicates entries. A null source leaves the combo box untouched;
        /// an empty one leaves it with no selection, and its Text then stays empty.
        /// </summary>
        private void FillComboBox(System.Windows.Forms.ComboBox comboBox, System.Collections.Generic.IEnumerable<string> names)
        {
            if (names == null)
                return;
            foreach (string name in names)
                comboBox.Items.Add(name);
            if (comboBox.Items.Count > 0)
                comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// 界面的值写入TwoRunData，输入有误时提示并返回false
        /// </summary>
        internal bool ReadData()
        {
            // Fields are assigned one by one straight into the shared TwoRunData, so when a
            // conversion throws part-way, the fields assigned before it keep their new values
            // while the method returns false.
            TwoRunData data = this.TwoRunData;
            try
            {
                // Lookups use the combo box text, so a name the user typed that is not a
                // dictionary key gives null rather than an exception.
                data.SelectStairsType = GetValue(data.StairsTypes, comboBoxStairsTypes.Text);
                data.SelectBottomLevel = GetValue(data.Levels, comboBoxBottomLevel.Text);
                data.SelectTopLevel = GetValue(data.Levels, comboBoxTopLevel.Text);
                data.BottomOffset = System.Convert.ToDouble(textBoxBottomOffset.Text);
                data.TopOffset = System.Convert.ToDouble(textBoxTopOffset.Text);
                data.NotSameSteepHeight = checkBox_NotSameHeight.Checked;
                data.LandDisToBottom = System.Convert.ToDouble(textBox_LandDisBottom.Text);
                data.stepHeight1 = System.Convert.ToDouble(textBox_FirstSteepHeight.Text);
                // With the box unchecked both runs get the first height: 150 in the first box
                // gives stepHeight1 = stepHeight2 = 150 whatever the second box holds.
                data.stepHeight2 = data.NotSameSteepHeight ? System.Convert.ToDouble(textBox_SecondSteepHeight.Text) : data.stepHeight1;
                data.WellWidth = System.Convert.ToDouble(textBoxWellWidth.Text);
                data.LandingWidth = System.Convert.ToDouble(textBoxLandingWidthBC.Text);
                data.StairFloorType = GetValue(data.FloorTypeDic, comboBox_FloorType.Text);
                data.StepDeep = System.Convert.ToDouble(textBoxStepDeep.Text);
                // Step counts must be whole numbers: "11" parses, while "11.5" throws
                // FormatException and ends the read.
                data.FirstStepNum = System.Convert.ToInt32(textBoxFirstRunStepNum.Text);
                data.SecondStepNum = System.Convert.ToInt32(textBoxSecondRunStepNum.Text);
                // With checkBox_NotSameWidth unchecked both runs take textBoxStepWidth, so the
                // default 1200 gives FirstStepWidth = SecondStepWidth = 1200; checked, each run
                // reads its own box.
                data.FirstStepWidth = System.Convert.ToDouble(checkBox_NotSameWidth.Checked ? textBoxStepWidth1.Text : textBoxStepWidth.Text);
                data.SecondStepWidth = System.Convert.ToDouble(checkBox_NotSameWidth.Checked ? textBoxStepWidth2.Text : textBoxStepWidth.Text);
                data.FirstSecondDis = System.Convert.ToDouble(textBox_FirstSecondDis.Text);
                data.RailingOutside = checkBoxRailingOutside.Checked;
                data.RailingInside = checkBoxRailingInside.Checked;
                data.SelectRailingType = GetValue(data.RailingTypes, comboBoxRailingTypes.Text);
                data.TopRailingType = GetValue(data.TopRailTypeDic, comboBox_TopRailType.Text);
                data.TopRailHeight = System.Convert.ToDouble(textBox_TopRailingHeight.Text);
                data.FirstBeamCreate = checkBox_FirstBeam.Checked;
                data.FirstBeamSymbol = GetValue(data.BeamSymbolDic, comboBox_FirstBeamType.Text);
                data.SecondBeamCreate = checkBox_SecondBeam.Checked;
                data.SecondBeamSymbol = GetValue(data.BeamSymbolDic, comboBox_SecondBeamType.Text);
                data.SidedBeamCreate = checkBox_SideBeam.Checked;
                data.SideBeamSymbol = GetValue(data.BeamSymbolDic, comboBox_SideBeamType.Text);
                data.FirstColumnCreate = checkBox_FirstColumn.Checked;
                data.FirstColumnSymbol = GetValue(data.ColumnSymbolDic, comboBox_FirstColumnType.Text);
                data.SecondColumnCreate = checkBox_SecondColumn.Checked;
                data.SecondColumnSymbol = GetValue(data.ColumnSymbolDic, comboBox_SecondColumnType.Text);
                data.IsRightAC = radioButtonACRight.Checked;
            }
            catch (System.FormatException)
            {
                System.Windows.Forms.MessageBox.Show("请输入正确的数值");
                return false;
            }
            // Only the two levels are required; the type lookups above may still be null and are
            // passed on as they are.
            if (data.SelectBottomLevel == null || data.SelectTopLevel == null)
            {
                System.Windows.Forms.MessageBox.Show("请选择标高");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the dictionary or key is null, or when the key is absent, since
        /// TryGetValue sets the out value to default(T), which is null for the class constraint.
        /// </summary>
        private static T GetValue<T>(System.Collections.Generic.Dictionary<string, T> dic, string key) where T : class
        {
            T value = null;
            if (dic != null && key != null)
                dic.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// The form is only hidden, never closed here, so after the event runs the same dialog and
        /// its values can be shown again.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            if (!ReadData())
                return;
            if (checkBoxHideForm.Checked)
                this.Hide();
            // Raise only signals Revit; the external event's handler runs later when Revit grants
            // an API context, not inside this click.
            TwoRunData.ExternalEvent.Raise();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 在模型中选择楼梯起点
        /// </summary>
        private void buttonUiSelect_Click(object sender, System.EventArgs e)
        {
            // The form is hidden so the user can click in the Revit view; PickPoint blocks until a
            // point is picked or the pick is cancelled.
            this.Hide();
            try
            {
                // On cancel the exception is swallowed and uiPtA keeps its previous value, so the
                // form always comes back through Show.
                TwoRunData.uiPtA = TwoRunData.UiDoc.Selection.PickPoint("请选择楼梯起点");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            this.Show();
        }

        private void radioButtonAC_CheckedChanged(object sender, System.EventArgs e)
        {
            // Updates TwoRunData as soon as the turn changes, so the flag is current even before
            // OK; the preview shows imageRight for a right turn and imageLeft otherwise.
            TwoRunData.IsRightAC = radioButtonACRight.Checked;
            pictureBoxTwoRunPreview.Image = TwoRunData.IsRightAC ? imageRight : imageLeft;
        }

        private void checkBox_NotSameWidth_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the two modes exclusive: checked enables the two per-run width boxes and
            // disables the shared one, unchecked does the reverse.
            textBoxStepWidth1.Enabled = textBoxStepWidth2.Enabled = checkBox_NotSameWidth.Checked;
            textBoxStepWidth.Enabled = !checkBox_NotSameWidth.Checked;
        }

        private void checkBox_NotSameHeight_CheckedChanged(object sender, System.EventArgs e)
        {
            textBox_SecondSteepHeight.Enabled = checkBox_NotSameHeight.Checked;
        }

        /// <summary>
        /// Disposing components releases the tooltips it owns; base.Dispose then disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree by hand: each control is 140×23 and placed on a three-column
        /// grid at x = 10, 160 and 310 with rows 28 px apart, then added to its group box, tab page
        /// or the form. Only the handlers attached in the constructor are wired; SuspendLayout and
        /// ResumeLayout(false) batch the layout so it is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.pictureBoxTwoRunPreview = new System.Windows.Forms.PictureBox();
            this.buttonUiSelect = new System.Windows.Forms.Button();
            this.checkBoxHideForm = new System.Windows.Forms.CheckBox();
            this.labelAC = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip_Measure = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_PickCad = new System.Windows.Forms.ToolTip(this.components);
            this.radioButtonACLeft = new System.Windows.Forms.RadioButton();
            this.radioButtonACRight = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPage_BeamColumnRailing = new System.Windows.Forms.TabPage();
            this.groupBoxRailing = new GroupBoxRound();
            this.label18 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_TopRailingHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxRailingTypes = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_TopRailType = new System.Windows.Forms.ComboBox();
            this.checkBoxRailingInside = new System.Windows.Forms.CheckBox();
            this.checkBoxRailingOutside = new System.Windows.Forms.CheckBox();
            this.groupBox_Beam = new GroupBoxRound();
            this.checkBox_FirstBeamBH = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.textBox_FirstBeamH = new System.Windows.Forms.TextBox();
            this.textBox_FirstBeamB = new System.Windows.Forms.TextBox();
            this.checkBox_SecondBeamBH = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_SecondBeamH = new System.Windows.Forms.TextBox();
            this.textBox_SecondBeamB = new System.Windows.Forms.TextBox();
            this.checkBox_SideBeamBH = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_SideBeamH = new System.Windows.Forms.TextBox();
            this.textBox_SideBeamB = new System.Windows.Forms.TextBox();
            this.radioButton_SecondBeamLandEd = new System.Windows.Forms.RadioButton();
            this.radioButton_FirstBeamLandSt = new System.Windows.Forms.RadioButton();
            this.buttonMeasureFirstBeamDis = new System.Windows.Forms.Button();
            this.buttonMeasureSecondBeamDis = new System.Windows.Forms.Button();
            this.comboBox_SideBeamType = new System.Windows.Forms.ComboBox();
            this.comboBox_SecondBeamType = new System.Windows.Forms.ComboBox();
            this.textBox_SecondBeamDis = new System.Windows.Forms.TextBox();
            this.textBox_FirstBeamDis = new System.Windows.Forms.TextBox();
            this.checkBox_SecondBeam = new System.Windows.Forms.CheckBox();
            this.checkBox_FirstBeam = new System.Windows.Forms.CheckBox();
            this.comboBox_FirstBeamType = new System.Windows.Forms.ComboBox();
            this.checkBox_SideBeam = new System.Windows.Forms.CheckBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.radioButton_SecondBeamDisH = new System.Windows.Forms.RadioButton();
            this.radioButton_FirstBeamDisG = new System.Windows.Forms.RadioButton();
            this.groupBox_Column = new GroupBoxRound();
            this.checkBox_SecondColumnBH = new System.Windows.Forms.CheckBox();
            this.label33 = new System.Windows.Forms.Label();
            this.textBox_SecondColumnH = new System.Windows.Forms.TextBox();
            this.textBox_SecondColumnB = new System.Windows.Forms.TextBox();
            this.checkBox_FirstColumnBH = new System.Windows.Forms.CheckBox();
            this.label34 = new System.Windows.Forms.Label();
            this.textBox_FirstColumnH = new System.Windows.Forms.TextBox();
            this.textBox_FirstColumnB = new System.Windows.Forms.TextBox();
            this.comboBox_FirstColumnAlign = new System.Windows.Forms.ComboBox();
            this.comboBox_SecondColumnAlign = new System.Windows.Forms.ComboBox();
            this.checkBox_SecondColumn = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_SecondColumnType = new System.Windows.Forms.ComboBox();
            this.checkBox_FirstColumn = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_FirstColumnType = new System.Windows.Forms.ComboBox();
            this.tabPage_stairs = new System.Windows.Forms.TabPage();
            this.comboBox_FloorType = new System.Windows.Forms.ComboBox();
            this.groupBoxSize = new GroupBoxRound();
            this.textBoxStepWidth = new System.Windows.Forms.TextBox();
            this.button_RunWidth = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxWellWidth = new System.Windows.Forms.TextBox();
            this.textBoxStepWidth2 = new System.Windows.Forms.TextBox();
            this.textBox_LandLenthCE = new System.Windows.Forms.TextBox();
            this.button_LandLenth = new System.Windows.Forms.Button();
            this.button_WellWidth = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.textBoxStepWidth1 = new System.Windows.Forms.TextBox();
            this.checkBox_NotSameWidth = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelWellWidth = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.comboBoxStairsTypes = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new GroupBoxRound();
            this.label17 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.button_MeasureStepDeep = new System.Windows.Forms.Button();
            this.textBoxLandingWidthBC = new System.Windows.Forms.TextBox();
            this.button_MeasureLandWidth = new System.Windows.Forms.Button();
            this.buttonMeasureFirstSecondDis = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxStepDeep = new System.Windows.Forms.TextBox();
            this.textBox_FirstSecondDis = new System.Windows.Forms.TextBox();
            this.labelStepDeep = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.labelLandingWidth = new System.Windows.Forms.Label();
            this.groupBoxConstraint = new GroupBoxRound();
            this.textBox_SecondSteepHeight = new System.Windows.Forms.TextBox();
            this.textBox_FirstSteepHeight = new System.Windows.Forms.TextBox();
            this.textBox_SteepCount = new System.Windows.Forms.TextBox();
            this.textBox_SteepHeight = new System.Windows.Forms.TextBox();
            this.textBoxBottomOffset = new System.Windows.Forms.TextBox();
            this.comboBoxBottomLevel = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.checkBox_NotSameHeight = new System.Windows.Forms.CheckBox();
            this.textBoxTopOffset = new System.Windows.Forms.TextBox();
            this.textBoxSecondRunStepNum = new System.Windows.Forms.TextBox();
            this.textBox_LandDisBottom = new System.Windows.Forms.TextBox();
            this.comboBoxTopLevel = new System.Windows.Forms.ComboBox();
            this.textBoxFirstRunStepNum = new System.Windows.Forms.TextBox();
            this.labelBottomOffset = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.labelFirstRunStepNum = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.labelSecondRunStepNum = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.labelButtomLevel = new System.Windows.Forms.Label();
            this.labelTopLevel = new System.Windows.Forms.Label();
            this.labelTopOffset = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.labelStairsType = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            this.buttonOk.Location = new System.Drawing.Point(10, 10);
            this.buttonOk.Size = new System.Drawing.Size(140, 23);
            this.buttonOk.Text = "确定";
            this.buttonCancel.Location = new System.Drawing.Point(160, 10);
            this.buttonCancel.Size = new System.Drawing.Size(140, 23);
            this.buttonCancel.Text = "取消";
            this.pictureBoxTwoRunPreview.Location = new System.Drawing.Point(310, 10);
            this.pictureBoxTwoRunPreview.Size = new System.Drawing.Size(140, 23);
            this.buttonUiSelect.Location = new System.Drawing.Point(10, 38);
            this.buttonUiSelect.Size = new System.Drawing.Size(140, 23);
            this.buttonUiSelect.Text = "选择起点";
            this.checkBoxHideForm.Location = new System.Drawing.Point(160, 38);
            this.checkBoxHideForm.Size = new System.Drawing.Size(140, 23);
            this.checkBoxHideForm.Text = "创建时隐藏窗口";
            this.label1.Location = new System.Drawing.Point(310, 38);
            this.label1.Size = new System.Drawing.Size(140, 23);
            this.label1.Text = "双跑楼梯";
            this.label18.Location = new System.Drawing.Point(10, 20);
            this.label18.Size = new System.Drawing.Size(140, 23);
            this.label18.Text = "栏杆类型";
            this.label11.Location = new System.Drawing.Point(160, 20);
            this.label11.Size = new System.Drawing.Size(140, 23);
            this.label11.Text = "扶手高度";
            this.textBox_TopRailingHeight.Location = new System.Drawing.Point(310, 20);
            this.textBox_TopRailingHeight.Size = new System.Drawing.Size(140, 23);
            this.label3.Location = new System.Drawing.Point(10, 48);
            this.label3.Size = new System.Drawing.Size(140, 23);
            this.label3.Text = "扶手类型";
            this.comboBoxRailingTypes.Location = new System.Drawing.Point(160, 48);
            this.comboBoxRailingTypes.Size = new System.Drawing.Size(140, 23);
            this.label2.Location = new System.Drawing.Point(310, 48);
            this.label2.Size = new System.Drawing.Size(140, 23);
            this.label2.Text = "";
            this.comboBox_TopRailType.Location = new System.Drawing.Point(10, 76);
            this.comboBox_TopRailType.Size = new System.Drawing.Size(140, 23);
            this.checkBoxRailingInside.Location = new System.Drawing.Point(160, 76);
            this.checkBoxRailingInside.Size = new System.Drawing.Size(140, 23);
            this.checkBoxRailingInside.Text = "内侧栏杆";
            this.checkBoxRailingOutside.Location = new System.Drawing.Point(310, 76);
            this.checkBoxRailingOutside.Size = new System.Drawing.Size(140, 23);
            this.checkBoxRailingOutside.Text = "外侧栏杆";
            this.groupBoxRailing.Controls.Add(this.label18);
            this.groupBoxRailing.Controls.Add(this.label11);
            this.groupBoxRailing.Controls.Add(this.textBox_TopRailingHeight);
            this.groupBoxRailing.Controls.Add(this.label3);
            this.groupBoxRailing.Controls.Add(this.comboBoxRailingTypes);
            this.groupBoxRailing.Controls.Add(this.label2);
            this.groupBoxRailing.Controls.Add(this.comboBox_TopRailType);
            this.groupBoxRailing.Controls.Add(this.checkBoxRailingInside);
            this.groupBoxRailing.Controls.Add(this.checkBoxRailingOutside);
            this.groupBoxRailing.Text = "栏杆";
            this.groupBoxRailing.Location = new System.Drawing.Point(10, 20);
            this.groupBoxRailing.Size = new System.Drawing.Size(470, 114);
            this.checkBox_FirstBeamBH.Location = new System.Drawing.Point(10, 20);
            this.checkBox_FirstBeamBH.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstBeamBH.Text = "首梁尺寸";
            this.label35.Location = new System.Drawing.Point(160, 20);
            this.label35.Size = new System.Drawing.Size(140, 23);
            this.label35.Text = "label35";
            this.textBox_FirstBeamH.Location = new System.Drawing.Point(310, 20);
            this.textBox_FirstBeamH.Size = new System.Drawing.Size(140, 23);
            this.textBox_FirstBeamB.Location = new System.Drawing.Point(10, 48);
            this.textBox_FirstBeamB.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondBeamBH.Location = new System.Drawing.Point(160, 48);
            this.checkBox_SecondBeamBH.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondBeamBH.Text = "次梁尺寸";
            this.label12.Location = new System.Drawing.Point(310, 48);
            this.label12.Size = new System.Drawing.Size(140, 23);
            this.label12.Text = "label12";
            this.textBox_SecondBeamH.Location = new System.Drawing.Point(10, 76);
            this.textBox_SecondBeamH.Size = new System.Drawing.Size(140, 23);
            this.textBox_SecondBeamB.Location = new System.Drawing.Point(160, 76);
            this.textBox_SecondBeamB.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SideBeamBH.Location = new System.Drawing.Point(310, 76);
            this.checkBox_SideBeamBH.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SideBeamBH.Text = "边梁尺寸";
            this.label7.Location = new System.Drawing.Point(10, 104);
            this.label7.Size = new System.Drawing.Size(140, 23);
            this.label7.Text = "label7";
            this.textBox_SideBeamH.Location = new System.Drawing.Point(160, 104);
            this.textBox_SideBeamH.Size = new System.Drawing.Size(140, 23);
            this.textBox_SideBeamB.Location = new System.Drawing.Point(310, 104);
            this.textBox_SideBeamB.Size = new System.Drawing.Size(140, 23);
            this.radioButton_SecondBeamLandEd.Location = new System.Drawing.Point(10, 132);
            this.radioButton_SecondBeamLandEd.Size = new System.Drawing.Size(140, 23);
            this.radioButton_SecondBeamLandEd.Text = "平台端";
            this.radioButton_FirstBeamLandSt.Location = new System.Drawing.Point(160, 132);
            this.radioButton_FirstBeamLandSt.Size = new System.Drawing.Size(140, 23);
            this.radioButton_FirstBeamLandSt.Text = "平台起";
            this.buttonMeasureFirstBeamDis.Location = new System.Drawing.Point(310, 132);
            this.buttonMeasureFirstBeamDis.Size = new System.Drawing.Size(140, 23);
            this.buttonMeasureFirstBeamDis.Text = "量取";
            this.buttonMeasureSecondBeamDis.Location = new System.Drawing.Point(10, 160);
            this.buttonMeasureSecondBeamDis.Size = new System.Drawing.Size(140, 23);
            this.buttonMeasureSecondBeamDis.Text = "量取";
            this.comboBox_SideBeamType.Location = new System.Drawing.Point(160, 160);
            this.comboBox_SideBeamType.Size = new System.Drawing.Size(140, 23);
            this.comboBox_SecondBeamType.Location = new System.Drawing.Point(310, 160);
            this.comboBox_SecondBeamType.Size = new System.Drawing.Size(140, 23);
            this.textBox_SecondBeamDis.Location = new System.Drawing.Point(10, 188);
            this.textBox_SecondBeamDis.Size = new System.Drawing.Size(140, 23);
            this.textBox_FirstBeamDis.Location = new System.Drawing.Point(160, 188);
            this.textBox_FirstBeamDis.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondBeam.Location = new System.Drawing.Point(310, 188);
            this.checkBox_SecondBeam.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondBeam.Text = "次梁";
            this.checkBox_FirstBeam.Location = new System.Drawing.Point(10, 216);
            this.checkBox_FirstBeam.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstBeam.Text = "首梁";
            this.comboBox_FirstBeamType.Location = new System.Drawing.Point(160, 216);
            this.comboBox_FirstBeamType.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SideBeam.Location = new System.Drawing.Point(310, 216);
            this.checkBox_SideBeam.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SideBeam.Text = "边梁";
            this.label31.Location = new System.Drawing.Point(10, 244);
            this.label31.Size = new System.Drawing.Size(140, 23);
            this.label31.Text = "label31";
            this.label32.Location = new System.Drawing.Point(160, 244);
            this.label32.Size = new System.Drawing.Size(140, 23);
            this.label32.Text = "label32";
            this.radioButton_SecondBeamDisH.Location = new System.Drawing.Point(310, 244);
            this.radioButton_SecondBeamDisH.Size = new System.Drawing.Size(140, 23);
            this.radioButton_SecondBeamDisH.Text = "距离H";
            this.radioButton_FirstBeamDisG.Location = new System.Drawing.Point(10, 272);
            this.radioButton_FirstBeamDisG.Size = new System.Drawing.Size(140, 23);
            this.radioButton_FirstBeamDisG.Text = "距离G";
            this.groupBox_Beam.Controls.Add(this.checkBox_FirstBeamBH);
            this.groupBox_Beam.Controls.Add(this.label35);
            this.groupBox_Beam.Controls.Add(this.textBox_FirstBeamH);
            this.groupBox_Beam.Controls.Add(this.textBox_FirstBeamB);
            this.groupBox_Beam.Controls.Add(this.checkBox_SecondBeamBH);
            this.groupBox_Beam.Controls.Add(this.label12);
            this.groupBox_Beam.Controls.Add(this.textBox_SecondBeamH);
            this.groupBox_Beam.Controls.Add(this.textBox_SecondBeamB);
            this.groupBox_Beam.Controls.Add(this.checkBox_SideBeamBH);
            this.groupBox_Beam.Controls.Add(this.label7);
            this.groupBox_Beam.Controls.Add(this.textBox_SideBeamH);
            this.groupBox_Beam.Controls.Add(this.textBox_SideBeamB);
            this.groupBox_Beam.Controls.Add(this.radioButton_SecondBeamLandEd);
            this.groupBox_Beam.Controls.Add(this.radioButton_FirstBeamLandSt);
            this.groupBox_Beam.Controls.Add(this.buttonMeasureFirstBeamDis);
            this.groupBox_Beam.Controls.Add(this.buttonMeasureSecondBeamDis);
            this.groupBox_Beam.Controls.Add(this.comboBox_SideBeamType);
            this.groupBox_Beam.Controls.Add(this.comboBox_SecondBeamType);
            this.groupBox_Beam.Controls.Add(this.textBox_SecondBeamDis);
            this.groupBox_Beam.Controls.Add(this.textBox_FirstBeamDis);
            this.groupBox_Beam.Controls.Add(this.checkBox_SecondBeam);
            this.groupBox_Beam.Controls.Add(this.checkBox_FirstBeam);
            this.groupBox_Beam.Controls.Add(this.comboBox_FirstBeamType);
            this.groupBox_Beam.Controls.Add(this.checkBox_SideBeam);
            this.groupBox_Beam.Controls.Add(this.label31);
            this.groupBox_Beam.Controls.Add(this.label32);
            this.groupBox_Beam.Controls.Add(this.radioButton_SecondBeamDisH);
            this.groupBox_Beam.Controls.Add(this.radioButton_FirstBeamDisG);
            this.groupBox_Beam.Text = "梁";
            this.groupBox_Beam.Location = new System.Drawing.Point(10, 140);
            this.groupBox_Beam.Size = new System.Drawing.Size(470, 310);
            this.checkBox_SecondColumnBH.Location = new System.Drawing.Point(10, 20);
            this.checkBox_SecondColumnBH.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondColumnBH.Text = "柱2尺寸";
            this.label33.Location = new System.Drawing.Point(160, 20);
            this.label33.Size = new System.Drawing.Size(140, 23);
            this.label33.Text = "label33";
            this.textBox_SecondColumnH.Location = new System.Drawing.Point(310, 20);
            this.textBox_SecondColumnH.Size = new System.Drawing.Size(140, 23);
            this.textBox_SecondColumnB.Location = new System.Drawing.Point(10, 48);
            this.textBox_SecondColumnB.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstColumnBH.Location = new System.Drawing.Point(160, 48);
            this.checkBox_FirstColumnBH.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstColumnBH.Text = "柱1尺寸";
            this.label34.Location = new System.Drawing.Point(310, 48);
            this.label34.Size = new System.Drawing.Size(140, 23);
            this.label34.Text = "label34";
            this.textBox_FirstColumnH.Location = new System.Drawing.Point(10, 76);
            this.textBox_FirstColumnH.Size = new System.Drawing.Size(140, 23);
            this.textBox_FirstColumnB.Location = new System.Drawing.Point(160, 76);
            this.textBox_FirstColumnB.Size = new System.Drawing.Size(140, 23);
            this.comboBox_FirstColumnAlign.Location = new System.Drawing.Point(310, 76);
            this.comboBox_FirstColumnAlign.Size = new System.Drawing.Size(140, 23);
            this.comboBox_SecondColumnAlign.Location = new System.Drawing.Point(10, 104);
            this.comboBox_SecondColumnAlign.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondColumn.Location = new System.Drawing.Point(160, 104);
            this.checkBox_SecondColumn.Size = new System.Drawing.Size(140, 23);
            this.checkBox_SecondColumn.Text = "柱2";
            this.label4.Location = new System.Drawing.Point(310, 104);
            this.label4.Size = new System.Drawing.Size(140, 23);
            this.label4.Text = "label4";
            this.comboBox_SecondColumnType.Location = new System.Drawing.Point(10, 132);
            this.comboBox_SecondColumnType.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstColumn.Location = new System.Drawing.Point(160, 132);
            this.checkBox_FirstColumn.Size = new System.Drawing.Size(140, 23);
            this.checkBox_FirstColumn.Text = "柱1";
            this.label9.Location = new System.Drawing.Point(310, 132);
            this.label9.Size = new System.Drawing.Size(140, 23);
            this.label9.Text = "label9";
            this.comboBox_FirstColumnType.Location = new System.Drawing.Point(10, 160);
            this.comboBox_FirstColumnType.Size = new System.Drawing.Size(140, 23);
            this.groupBox_Column.Controls.Add(this.checkBox_SecondColumnBH);
            this.groupBox_Column.Controls.Add(this.label33);
            this.groupBox_Column.Controls.Add(this.textBox_SecondColumnH);
            this.groupBox_Column.Controls.Add(this.textBox_SecondColumnB);
            this.groupBox_Column.Controls.Add(this.checkBox_FirstColumnBH);
            this.groupBox_Column.Controls.Add(this.label34);
            this.groupBox_Column.Controls.Add(this.textBox_FirstColumnH);
            this.groupBox_Column.Controls.Add(this.textBox_FirstColumnB);
            this.groupBox_Column.Controls.Add(this.comboBox_FirstColumnAlign);
            this.groupBox_Column.Controls.Add(this.comboBox_SecondColumnAlign);
            this.groupBox_Column.Controls.Add(this.checkBox_SecondColumn);
            this.groupBox_Column.Controls.Add(this.label4);
            this.groupBox_Column.Controls.Add(this.comboBox_SecondColumnType);
            this.groupBox_Column.Controls.Add(this.checkBox_FirstColumn);
            this.groupBox_Column.Controls.Add(this.label9);
            this.groupBox_Column.Controls.Add(this.comboBox_FirstColumnType);
            this.groupBox_Column.Text = "柱";
            this.groupBox_Column.Location = new System.Drawing.Point(10, 456);
            this.groupBox_Column.Size = new System.Drawing.Size(470, 198);
            this.tabPage_BeamColumnRailing.Controls.Add(this.groupBoxRailing);
            this.tabPage_BeamColumnRailing.Controls.Add(this.groupBox_Beam);
            this.tabPage_BeamColumnRailing.Controls.Add(this.groupBox_Column);
            this.tabPage_BeamColumnRailing.Text = "梁柱栏杆";
            this.comboBox_FloorType.Location = new System.Drawing.Point(10, 20);
            this.comboBox_FloorType.Size = new System.Drawing.Size(140, 23);
            this.textBoxStepWidth.Location = new System.Drawing.Point(10, 20);
            this.textBoxStepWidth.Size = new System.Drawing.Size(140, 23);
            this.button_RunWidth.Location = new System.Drawing.Point(160, 20);
            this.button_RunWidth.Size = new System.Drawing.Size(140, 23);
            this.button_RunWidth.Text = "量取";
            this.label26.Location = new System.Drawing.Point(310, 20);
            this.label26.Size = new System.Drawing.Size(140, 23);
            this.label26.Text = "label26";
            this.label22.Location = new System.Drawing.Point(10, 48);
            this.label22.Size = new System.Drawing.Size(140, 23);
            this.label22.Text = "label22";
            this.label21.Location = new System.Drawing.Point(160, 48);
            this.label21.Size = new System.Drawing.Size(140, 23);
            this.label21.Text = "label21";
            this.textBoxWellWidth.Location = new System.Drawing.Point(310, 48);
            this.textBoxWellWidth.Size = new System.Drawing.Size(140, 23);
            this.textBoxStepWidth2.Location = new System.Drawing.Point(10, 76);
            this.textBoxStepWidth2.Size = new System.Drawing.Size(140, 23);
            this.textBox_LandLenthCE.Location = new System.Drawing.Point(160, 76);
            this.textBox_LandLenthCE.Size = new System.Drawing.Size(140, 23);
            this.button_LandLenth.Location = new System.Drawing.Point(310, 76);
            this.button_LandLenth.Size = new System.Drawing.Size(140, 23);
            this.button_LandLenth.Text = "量取";
            this.button_WellWidth.Location = new System.Drawing.Point(10, 104);
            this.button_WellWidth.Size = new System.Drawing.Size(140, 23);
            this.button_WellWidth.Text = "量取";
            this.label25.Location = new System.Drawing.Point(160, 104);
            this.label25.Size = new System.Drawing.Size(140, 23);
            this.label25.Text = "label25";
            this.label27.Location = new System.Drawing.Point(310, 104);
            this.label27.Size = new System.Drawing.Size(140, 23);
            this.label27.Text = "label27";
            this.textBoxStepWidth1.Location = new System.Drawing.Point(10, 132);
            this.textBoxStepWidth1.Size = new System.Drawing.Size(140, 23);
            this.checkBox_NotSameWidth.Location = new System.Drawing.Point(160, 132);
            this.checkBox_NotSameWidth.Size = new System.Drawing.Size(140, 23);
            this.checkBox_NotSameWidth.Text = "梯段不等宽";
            this.label6.Location = new System.Drawing.Point(310, 132);
            this.label6.Size = new System.Drawing.Size(140, 23);
            this.label6.Text = "label6";
            this.labelWellWidth.Location = new System.Drawing.Point(10, 160);
            this.labelWellWidth.Size = new System.Drawing.Size(140, 23);
            this.labelWellWidth.Text = "井宽";
            this.label30.Location = new System.Drawing.Point(160, 160);
            this.label30.Size = new System.Drawing.Size(140, 23);
            this.label30.Text = "label30";
            this.label28.Location = new System.Drawing.Point(310, 160);
            this.label28.Size = new System.Drawing.Size(140, 23);
            this.label28.Text = "label28";
            this.comboBoxStairsTypes.Location = new System.Drawing.Point(10, 188);
            this.comboBoxStairsTypes.Size = new System.Drawing.Size(140, 23);
            this.groupBoxSize.Controls.Add(this.textBoxStepWidth);
            this.groupBoxSize.Controls.Add(this.button_RunWidth);
            this.groupBoxSize.Controls.Add(this.label26);
            this.groupBoxSize.Controls.Add(this.label22);
            this.groupBoxSize.Controls.Add(this.label21);
            this.groupBoxSize.Controls.Add(this.textBoxWellWidth);
            this.groupBoxSize.Controls.Add(this.textBoxStepWidth2);
            this.groupBoxSize.Controls.Add(this.textBox_LandLenthCE);
            this.groupBoxSize.Controls.Add(this.button_LandLenth);
            this.groupBoxSize.Controls.Add(this.button_WellWidth);
            this.groupBoxSize.Controls.Add(this.label25);
            this.groupBoxSize.Controls.Add(this.label27);
            this.groupBoxSize.Controls.Add(this.textBoxStepWidth1);
            this.groupBoxSize.Controls.Add(this.checkBox_NotSameWidth);
            this.groupBoxSize.Controls.Add(this.label6);
            this.groupBoxSize.Controls.Add(this.labelWellWidth);
            this.groupBoxSize.Controls.Add(this.label30);
            this.groupBoxSize.Controls.Add(this.label28);
            this.groupBoxSize.Controls.Add(this.comboBoxStairsTypes);
            this.groupBoxSize.Text = "尺寸";
            this.groupBoxSize.Location = new System.Drawing.Point(10, 48);
            this.groupBoxSize.Size = new System.Drawing.Size(470, 226);
            this.label17.Location = new System.Drawing.Point(10, 20);
            this.label17.Size = new System.Drawing.Size(140, 23);
            this.label17.Text = "label17";
            this.label5.Location = new System.Drawing.Point(160, 20);
            this.label5.Size = new System.Drawing.Size(140, 23);
            this.label5.Text = "label5";
            this.button_MeasureStepDeep.Location = new System.Drawing.Point(310, 20);
            this.button_MeasureStepDeep.Size = new System.Drawing.Size(140, 23);
            this.button_MeasureStepDeep.Text = "量取";
            this.textBoxLandingWidthBC.Location = new System.Drawing.Point(10, 48);
            this.textBoxLandingWidthBC.Size = new System.Drawing.Size(140, 23);
            this.button_MeasureLandWidth.Location = new System.Drawing.Point(160, 48);
            this.button_MeasureLandWidth.Size = new System.Drawing.Size(140, 23);
            this.button_MeasureLandWidth.Text = "量取";
            this.buttonMeasureFirstSecondDis.Location = new System.Drawing.Point(310, 48);
            this.buttonMeasureFirstSecondDis.Size = new System.Drawing.Size(140, 23);
            this.buttonMeasureFirstSecondDis.Text = "量取";
            this.label8.Location = new System.Drawing.Point(10, 76);
            this.label8.Size = new System.Drawing.Size(140, 23);
            this.label8.Text = "label8";
            this.textBoxStepDeep.Location = new System.Drawing.Point(160, 76);
            this.textBoxStepDeep.Size = new System.Drawing.Size(140, 23);
            this.textBox_FirstSecondDis.Location = new System.Drawing.Point(310, 76);
            this.textBox_FirstSecondDis.Size = new System.Drawing.Size(140, 23);
            this.labelStepDeep.Location = new System.Drawing.Point(10, 104);
            this.labelStepDeep.Size = new System.Drawing.Size(140, 23);
            this.labelStepDeep.Text = "踏面深度";
            this.label16.Location = new System.Drawing.Point(160, 104);
            this.label16.Size = new System.Drawing.Size(140, 23);
            this.label16.Text = "label16";
            this.label15.Location = new System.Drawing.Point(310, 104);
            this.label15.Size = new System.Drawing.Size(140, 23);
            this.label15.Text = "label15";
            this.labelLandingWidth.Location = new System.Drawing.Point(10, 132);
            this.labelLandingWidth.Size = new System.Drawing.Size(140, 23);
            this.labelLandingWidth.Text = "平台宽度";
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.button_MeasureStepDeep);
            this.groupBox1.Controls.Add(this.textBoxLandingWidthBC);
            this.groupBox1.Controls.Add(this.button_MeasureLandWidth);
            this.groupBox1.Controls.Add(this.buttonMeasureFirstSecondDis);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBoxStepDeep);
            this.groupBox1.Controls.Add(this.textBox_FirstSecondDis);
            this.groupBox1.Controls.Add(this.labelStepDeep);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.labelLandingWidth);
            this.groupBox1.Text = "踏步与平台";
            this.groupBox1.Location = new System.Drawing.Point(10, 280);
            this.groupBox1.Size = new System.Drawing.Size(470, 170);
            this.textBox_SecondSteepHeight.Location = new System.Drawing.Point(10, 20);
            this.textBox_SecondSteepHeight.Size = new System.Drawing.Size(140, 23);
            this.textBox_FirstSteepHeight.Location = new System.Drawing.Point(160, 20);
            this.textBox_FirstSteepHeight.Size = new System.Drawing.Size(140, 23);
            this.textBox_SteepCount.Location = new System.Drawing.Point(310, 20);
            this.textBox_SteepCount.Size = new System.Drawing.Size(140, 23);
            this.textBox_SteepHeight.Location = new System.Drawing.Point(10, 48);
            this.textBox_SteepHeight.Size = new System.Drawing.Size(140, 23);
            this.textBoxBottomOffset.Location = new System.Drawing.Point(160, 48);
            this.textBoxBottomOffset.Size = new System.Drawing.Size(140, 23);
            this.comboBoxBottomLevel.Location = new System.Drawing.Point(310, 48);
            this.comboBoxBottomLevel.Size = new System.Drawing.Size(140, 23);
            this.label20.Location = new System.Drawing.Point(10, 76);
            this.label20.Size = new System.Drawing.Size(140, 23);
            this.label20.Text = "label20";
            this.checkBox_NotSameHeight.Location = new System.Drawing.Point(160, 76);
            this.checkBox_NotSameHeight.Size = new System.Drawing.Size(140, 23);
            this.checkBox_NotSameHeight.Text = "两跑不等高";
            this.textBoxTopOffset.Location = new System.Drawing.Point(310, 76);
            this.textBoxTopOffset.Size = new System.Drawing.Size(140, 23);
            this.textBoxSecondRunStepNum.Location = new System.Drawing.Point(10, 104);
            this.textBoxSecondRunStepNum.Size = new System.Drawing.Size(140, 23);
            this.textBox_LandDisBottom.Location = new System.Drawing.Point(160, 104);
            this.textBox_LandDisBottom.Size = new System.Drawing.Size(140, 23);
            this.comboBoxTopLevel.Location = new System.Drawing.Point(310, 104);
            this.comboBoxTopLevel.Size = new System.Drawing.Size(140, 23);
            this.textBoxFirstRunStepNum.Location = new System.Drawing.Point(10, 132);
            this.textBoxFirstRunStepNum.Size = new System.Drawing.Size(140, 23);
            this.labelBottomOffset.Location = new System.Drawing.Point(160, 132);
            this.labelBottomOffset.Size = new System.Drawing.Size(140, 23);
            this.labelBottomOffset.Text = "底部偏移";
            this.label23.Location = new System.Drawing.Point(310, 132);
            this.label23.Size = new System.Drawing.Size(140, 23);
            this.label23.Text = "label23";
            this.label13.Location = new System.Drawing.Point(10, 160);
            this.label13.Size = new System.Drawing.Size(140, 23);
            this.label13.Text = "label13";
            this.labelFirstRunStepNum.Location = new System.Drawing.Point(160, 160);
            this.labelFirstRunStepNum.Size = new System.Drawing.Size(140, 23);
            this.labelFirstRunStepNum.Text = "第一跑踏步数";
            this.label24.Location = new System.Drawing.Point(310, 160);
            this.label24.Size = new System.Drawing.Size(140, 23);
            this.label24.Text = "label24";
            this.labelSecondRunStepNum.Location = new System.Drawing.Point(10, 188);
            this.labelSecondRunStepNum.Size = new System.Drawing.Size(140, 23);
            this.labelSecondRunStepNum.Text = "第二跑踏步数";
            this.label29.Location = new System.Drawing.Point(160, 188);
            this.label29.Size = new System.Drawing.Size(140, 23);
            this.label29.Text = "label29";
            this.labelButtomLevel.Location = new System.Drawing.Point(310, 188);
            this.labelButtomLevel.Size = new System.Drawing.Size(140, 23);
            this.labelButtomLevel.Text = "底部标高";
            this.labelTopLevel.Location = new System.Drawing.Point(10, 216);
            this.labelTopLevel.Size = new System.Drawing.Size(140, 23);
            this.labelTopLevel.Text = "顶部标高";
            this.labelTopOffset.Location = new System.Drawing.Point(160, 216);
            this.labelTopOffset.Size = new System.Drawing.Size(140, 23);
            this.labelTopOffset.Text = "顶部偏移";
            this.label19.Location = new System.Drawing.Point(310, 216);
            this.label19.Size = new System.Drawing.Size(140, 23);
            this.label19.Text = "label19";
            this.labelStairsType.Location = new System.Drawing.Point(10, 244);
            this.labelStairsType.Size = new System.Drawing.Size(140, 23);
            this.labelStairsType.Text = "楼梯类型";
            this.label10.Location = new System.Drawing.Point(160, 244);
            this.label10.Size = new System.Drawing.Size(140, 23);
            this.label10.Text = "label10";
            this.groupBoxConstraint.Controls.Add(this.textBox_SecondSteepHeight);
            this.groupBoxConstraint.Controls.Add(this.textBox_FirstSteepHeight);
            this.groupBoxConstraint.Controls.Add(this.textBox_SteepCount);
            this.groupBoxConstraint.Controls.Add(this.textBox_SteepHeight);
            this.groupBoxConstraint.Controls.Add(this.textBoxBottomOffset);
            this.groupBoxConstraint.Controls.Add(this.comboBoxBottomLevel);
            this.groupBoxConstraint.Controls.Add(this.label20);
            this.groupBoxConstraint.Controls.Add(this.checkBox_NotSameHeight);
            this.groupBoxConstraint.Controls.Add(this.textBoxTopOffset);
            this.groupBoxConstraint.Controls.Add(this.textBoxSecondRunStepNum);
            this.groupBoxConstraint.Controls.Add(this.textBox_LandDisBottom);
            this.groupBoxConstraint.Controls.Add(this.comboBoxTopLevel);
            this.groupBoxConstraint.Controls.Add(this.textBoxFirstRunStepNum);
            this.groupBoxConstraint.Controls.Add(this.labelBottomOffset);
            this.groupBoxConstraint.Controls.Add(this.label23);
            this.groupBoxConstraint.Controls.Add(this.label13);
            this.groupBoxConstraint.Controls.Add(this.labelFirstRunStepNum);
            this.groupBoxConstraint.Controls.Add(this.label24);
            this.groupBoxConstraint.Controls.Add(this.labelSecondRunStepNum);
            this.groupBoxConstraint.Controls.Add(this.label29);
            this.groupBoxConstraint.Controls.Add(this.labelButtomLevel);
            this.groupBoxConstraint.Controls.Add(this.labelTopLevel);
            this.groupBoxConstraint.Controls.Add(this.labelTopOffset);
            this.groupBoxConstraint.Controls.Add(this.label19);
            this.groupBoxConstraint.Controls.Add(this.labelStairsType);
            this.groupBoxConstraint.Controls.Add(this.label10);
            this.groupBoxConstraint.Text = "约束";
            this.groupBoxConstraint.Location = new System.Drawing.Point(10, 456);
            this.groupBoxConstraint.Size = new System.Drawing.Size(470, 282);
            this.tabPage_stairs.Controls.Add(this.comboBox_FloorType);
            this.tabPage_stairs.Controls.Add(this.groupBoxSize);
            this.tabPage_stairs.Controls.Add(this.groupBox1);
            this.tabPage_stairs.Controls.Add(this.groupBoxConstraint);
            this.tabPage_stairs.Text = "楼梯";
            this.tabControl1.Controls.Add(this.tabPage_BeamColumnRailing);
            this.tabControl1.Controls.Add(this.tabPage_stairs);
            this.tabPage_BeamColumnRailing.Text = "梁柱栏杆";
            this.tabPage_stairs.Text = "楼梯";
            this.tabControl1.Location = new System.Drawing.Point(10, 66);
            this.tabControl1.Size = new System.Drawing.Size(500, 784);
            this.labelAC.Location = new System.Drawing.Point(10, 20);
            this.labelAC.Size = new System.Drawing.Size(140, 23);
            this.labelAC.Text = "转向";
            this.radioButtonACLeft.Location = new System.Drawing.Point(160, 20);
            this.radioButtonACLeft.Size = new System.Drawing.Size(140, 23);
            this.radioButtonACLeft.Text = "左转";
            this.radioButtonACRight.Location = new System.Drawing.Point(310, 20);
            this.radioButtonACRight.Size = new System.Drawing.Size(140, 23);
            this.radioButtonACRight.Text = "右转";
            this.label14.Location = new System.Drawing.Point(10, 48);
            this.label14.Size = new System.Drawing.Size(140, 23);
            this.label14.Text = "";
            this.groupBox2.Controls.Add(this.labelAC);
            this.groupBox2.Controls.Add(this.radioButtonACLeft);
            this.groupBox2.Controls.Add(this.radioButtonACRight);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Text = "转向";
            this.groupBox2.Location = new System.Drawing.Point(10, 856);
            this.groupBox2.Size = new System.Drawing.Size(470, 86);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.pictureBoxTwoRunPreview);
            this.Controls.Add(this.buttonUiSelect);
            this.Controls.Add(this.checkBoxHideForm);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox2);
            this.ClientSize = new System.Drawing.Size(520, 958);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Imports the user32 keybd_event function, which synthesizes one key press or release;
        /// dwFlags selects key-up instead of key-down.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(Keys bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
    }
}
