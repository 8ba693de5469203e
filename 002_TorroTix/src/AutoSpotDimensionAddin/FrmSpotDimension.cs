/*
 * Modal options dialog for placing spot elevations. It offers a selection range (current
 * selection, current view or entire project), a lower-floors-only flag, a relative-elevation flag
 * and a numeric offset. Load fills the controls from the values saved in GlobalParam. OK and Enter
 * run the same checks: a range must be checked and GlobalParam.SpotDimensionTypeName must be
 * non-empty. Otherwise a TaskDialog explains the problem and the dialog stays open. The caller
 * reads DialogResult and then the IntermediateData object it passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen.UI;

namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// OK and Enter copy the range and two flags into IntermediateDataObj. Every close copies the
    /// offset and both flags into GlobalParam.
    /// </summary>
    public class FrmSpotDimension : System.Windows.Forms.Form
    {
        private UIApplication _uiapp;
        /// <summary>
        /// The caller's own object, passed to the constructor; the form writes the chosen options
        /// into it rather than returning them.
        /// </summary>
        public IntermediateData IntermediateDataObj;
        /// <summary>
        /// Accepts values from -100000 to 100000; the negative sign comes from the flags word of
        /// the decimal constructor.
        /// </summary>
        private NumericUpDown numericUpDown;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btn_Ok;
        private Button btn_Cancel;
        private GroupBoxRound gpbx_SelectionSet;
        private RadioButton rdbtn_EntireProject;
        private RadioButton rdbtn_CurrentSelection;
        private RadioButton rdbtn_CurrentView;
        private CheckBox chkbx_OnlyLowerFloor;
        private CheckBox checkBox_relativeElevation;

        /// <summary>
        /// Constructor of FrmSpotDimension class
        /// </summary>
        public FrmSpotDimension(UIApplication app, IntermediateData intermediate)
        {
            InitializeComponent();

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            // The title comes from GlobalParam.CmdName, the same caption the validation
            // TaskDialogs use.
            this.Text = GlobalParam.CmdName;
            _uiapp = app;
            this.IntermediateDataObj = intermediate;
        }

        #region internal methods
        //Function to Check the status of Radio buttons
        private void CheckRatioButtonStatus(int i)
        {
            var x = IntermediateDataObj.RangeType;
            // Casts the index straight to RangeType; the call sites pass 0 for current selection,
            // 1 for current view and 2 for entire project.
            this.IntermediateDataObj.RangeType = (RangeType)i;
            var y = IntermediateDataObj.RangeType;


        }
        #endregion //internal methods

        #region Windows form designer code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.gpbx_SelectionSet = new CalreRen.UI.GroupBoxRound();
            this.rdbtn_EntireProject = new System.Windows.Forms.RadioButton();
            this.rdbtn_CurrentSelection = new System.Windows.Forms.RadioButton();
            this.rdbtn_CurrentView = new System.Windows.Forms.RadioButton();
            this.chkbx_OnlyLowerFloor = new System.Windows.Forms.CheckBox();
            this.checkBox_relativeElevation = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.gpbx_SelectionSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbx_SelectionSet
            // 
            this.gpbx_SelectionSet.Controls.Add(this.rdbtn_CurrentSelection);
            this.gpbx_SelectionSet.Controls.Add(this.rdbtn_CurrentView);
            this.gpbx_SelectionSet.Controls.Add(this.rdbtn_EntireProject);
            this.gpbx_SelectionSet.Location = new System.Drawing.Point(12, 12);
            this.gpbx_SelectionSet.Name = "gpbx_SelectionSet";
            this.gpbx_SelectionSet.Size = new System.Drawing.Size(260, 100);
            this.gpbx_SelectionSet.TabIndex = 0;
            this.gpbx_SelectionSet.Text = "选择范围";
            // 
            // rdbtn_CurrentSelection
            // 
            this.rdbtn_CurrentSelection.AutoSize = true;
            this.rdbtn_CurrentSelection.Location = new System.Drawing.Point(16, 24);
            this.rdbtn_CurrentSelection.Name = "rdbtn_CurrentSelection";
            this.rdbtn_CurrentSelection.Size = new System.Drawing.Size(71, 16);
            this.rdbtn_CurrentSelection.TabIndex = 0;
            this.rdbtn_CurrentSelection.Text = "当前选择";
            this.rdbtn_CurrentSelection.UseVisualStyleBackColor = true;
            // 
            // rdbtn_CurrentView
            // 
            this.rdbtn_CurrentView.AutoSize = true;
            this.rdbtn_CurrentView.Checked = true;
            this.rdbtn_CurrentView.Location = new System.Drawing.Point(16, 48);
            this.rdbtn_CurrentView.Name = "rdbtn_CurrentView";
            this.rdbtn_CurrentView.Size = new System.Drawing.Size(71, 16);
            this.rdbtn_CurrentView.TabIndex = 1;
            this.rdbtn_CurrentView.TabStop = true;
            this.rdbtn_CurrentView.Text = "当前视图";
            this.rdbtn_CurrentView.UseVisualStyleBackColor = true;
            // 
            // rdbtn_EntireProject
            // 
            this.rdbtn_EntireProject.AutoSize = true;
            this.rdbtn_EntireProject.Location = new System.Drawing.Point(16, 72);
            this.rdbtn_EntireProject.Name = "rdbtn_EntireProject";
            this.rdbtn_EntireProject.Size = new System.Drawing.Size(71, 16);
            this.rdbtn_EntireProject.TabIndex = 2;
            this.rdbtn_EntireProject.Text = "整个项目";
            this.rdbtn_EntireProject.UseVisualStyleBackColor = true;
            // 
            // chkbx_OnlyLowerFloor
            // 
            this.chkbx_OnlyLowerFloor.AutoSize = true;
            this.chkbx_OnlyLowerFloor.Location = new System.Drawing.Point(12, 120);
            this.chkbx_OnlyLowerFloor.Name = "chkbx_OnlyLowerFloor";
            this.chkbx_OnlyLowerFloor.Size = new System.Drawing.Size(108, 16);
            this.chkbx_OnlyLowerFloor.TabIndex = 1;
            this.chkbx_OnlyLowerFloor.Text = "仅标注下层楼板";
            this.chkbx_OnlyLowerFloor.UseVisualStyleBackColor = true;
            // 
            // checkBox_relativeElevation
            // 
            this.checkBox_relativeElevation.AutoSize = true;
            this.checkBox_relativeElevation.Location = new System.Drawing.Point(12, 144);
            this.checkBox_relativeElevation.Name = "checkBox_relativeElevation";
            this.checkBox_relativeElevation.Size = new System.Drawing.Size(72, 16);
            this.checkBox_relativeElevation.TabIndex = 2;
            this.checkBox_relativeElevation.Text = "相对标高";
            this.checkBox_relativeElevation.UseVisualStyleBackColor = true;
            // 
            // numericUpDown
            // 
            this.numericUpDown.Location = new System.Drawing.Point(12, 168);
            this.numericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(260, 21);
            this.numericUpDown.TabIndex = 3;
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(116, 200);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 4;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(197, 200);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // FrmSpotDimension
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 235);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.numericUpDown);
            this.Controls.Add(this.checkBox_relativeElevation);
            this.Controls.Add(this.chkbx_OnlyLowerFloor);
            this.Controls.Add(this.gpbx_SelectionSet);
            this.Name = "FrmSpotDimension";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmSpotDimension_FormClosing);
            this.Load += new System.EventHandler(this.FrmSpotDimension_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.gpbx_SelectionSet.ResumeLayout(false);
            this.gpbx_SelectionSet.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Windows form designer code



        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (!(rdbtn_CurrentSelection.Checked || rdbtn_CurrentView.Checked || rdbtn_EntireProject.Checked))
            {
                string message = "请选择一个轨迹类型";
                TaskDialog.Show(GlobalParam.CmdName, message);
            }
            else
            {
                string spotDimensionTypeName = GlobalParam.SpotDimensionTypeName;
                // The spot dimension type name has to be set in GlobalParam before the dialog
                // opens; the form has no control that sets it.
                if (string.IsNullOrEmpty(spotDimensionTypeName))
                {
                    string message2 = "请选择一个标高类型";
                    TaskDialog.Show(GlobalParam.CmdName, message2);
                }
                else
                {
                    // The range comes from the checked radio; the offset reaches GlobalParam only
                    // in FormClosing.
                    CheckRatioButtonStatus(rdbtn_CurrentSelection.Checked ? 0 : rdbtn_CurrentView.Checked ? 1 : 2);
                    IntermediateDataObj.IsOnlyLowerFloor = chkbx_OnlyLowerFloor.Checked;
                    IntermediateDataObj.IsRelative = checkBox_relativeElevation.Checked;
                    // Setting DialogResult on a modal form already ends it; Close then raises
                    // FormClosing, which saves the offset and flags into GlobalParam.
                    DialogResult = DialogResult.OK;
                    Close();                  
                }
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // On cancel IntermediateDataObj is left untouched, though FormClosing still saves the
            // control values.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /*使用ENTER快捷键触发OK按钮*/
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter repeats the OK button's checks and writes. It returns true only when the
            // dialog closes, so after a failed check the key is reported unhandled.
            switch (keyData)
            {
                case Keys.Return:
                    {
                        if (!(rdbtn_CurrentSelection.Checked || rdbtn_CurrentView.Checked || rdbtn_EntireProject.Checked))
                        {
                            string message = "请选择一个轨迹类型";
                            TaskDialog.Show(GlobalParam.CmdName, message);
                        }
                        else
                        {
                            string spotDimensionTypeName = GlobalParam.SpotDimensionTypeName;
                            if (string.IsNullOrEmpty(spotDimensionTypeName))
                            {
                                string message2 = "请选择一个标高类型";
                                TaskDialog.Show(GlobalParam.CmdName, message2);
                            }
                            else
                            {
                                CheckRatioButtonStatus(rdbtn_CurrentSelection.Checked ? 0 : rdbtn_CurrentView.Checked ? 1 : 2);
                                IntermediateDataObj.IsOnlyLowerFloor = chkbx_OnlyLowerFloor.Checked;
                                IntermediateDataObj.IsRelative = checkBox_relativeElevation.Checked;
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                                return true;
                            }
                        }
                        break;
                    }

                default:
                    {
                        // Every other key is reported unhandled here.
                        return false;
                    }
            }
            return false;
        }
        /*加载窗体时，显示从配置文件读取的上次参数*/
        private void FrmSpotDimension_Load(object sender, EventArgs e)
        {
            // The saved offset must lie within the control's ±100000 range, or setting Value
            // throws ArgumentOutOfRangeException.
            this.numericUpDown.Value = (decimal)GlobalParam.elevation_Offset;
            this.checkBox_relativeElevation.Checked = GlobalParam.IsRelativeElevation;
            this.chkbx_OnlyLowerFloor.Checked = GlobalParam.IsOnlyLowerFloor;
        }
        /*关闭窗体*/
        private void FrmSpotDimension_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by OK, Enter, Cancel or the close box, so the last
            // control values are there for the next Load.
            GlobalParam.elevation_Offset = (double)this.numericUpDown.Value;
            GlobalParam.IsRelativeElevation = this.checkBox_relativeElevation.Checked;
            GlobalParam.IsOnlyLowerFloor = this.chkbx_OnlyLowerFloor.Checked;
        }
    }
}
