/*
 * Modeless form that replaces CAD blocks picked in a linked drawing with Revit family instances.
 * It uses one family and level for the above set and one for the front set, both taken from an
 * embedded BlockGenElementControl. The buttons never act directly: each builds a
 * VerifyFujianModelLessEvent on this form and runs it through the wrapper set by
 * ModalLessEventWrap. IsSel is set to true for picking, false for closing, and left untouched for
 * generating. SelectBlocks and GenRevitModel both take the picked blocks from GetFujianSelect, and
 * ActiveDoc must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using BRIRODORRevitDAC;
using MellaLia;
using TorroTix.Common;

namespace TorroTix
{
    public partial class FormPipeFujian : CalreRen.BRIRODORBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        public FormPipeFujian()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set through ActiveDoc before the form loads, because the Load handler reads its
        /// levels and hands it to the embedded control.
        /// </summary>
        private Document m_doc;
        private ModalLessEventWrap m_FuJianmodelLessEvent;

        public Document ActiveDoc { set { this.m_doc = value; } }
        public ModalLessEventWrap ModalLessEventWrap { set { this.m_FuJianmodelLessEvent = value; } }

        private BlockGenElementControl m_FuJianControl;

        private ModalLessEventWrap m_modelLessEvent;
        private ImportInstance m_dwgInst;

        public ImportInstance DwgInstance { get { return m_dwgInst; } }

        private List<string> m_HideLayers;
        public List<string> HideLayers { get { return m_HideLayers; } }

        #region 按钮事件
        /// <summary>
        /// Runs the event without setting IsSel, leaving it at the value the event type starts
        /// with.
        /// </summary>
        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {
            VerifyFujianModelLessEvent mle = new VerifyFujianModelLessEvent(this);
            m_FuJianmodelLessEvent.Execute(mle);

        }
        /// <summary>
        /// The control's starting height is the elevation of the middle level after sorting by
        /// elevation. With four or five levels that is index 2, the third lowest, and with no
        /// levels it is 0.
        /// </summary>
        private void FormPipeFujian_Load(object sender, EventArgs e)
        {
            FamilyHelper FamilyHelper = new FamilyHelper(m_doc);
            List<Level> levellist = FamilyHelper.GetLevelList();
            double FormHeight = 0;
            if (levellist.Count > 0)
            {
                levellist.Sort((Level a, Level b) => { return a.Elevation.CompareTo(b.Elevation); });
                FormHeight = levellist[levellist.Count / 2].Elevation;
            }

            m_FuJianControl = new BlockGenElementControl(FormHeight, true);
            m_FuJianControl.ActiveDoc = m_doc;
            m_FuJianControl.Dock = DockStyle.Fill;
            // Docked to fill panel_pipeFujianHolder, so the panel's designer size sets the
            // control's area.
            this.panel_pipeFujianHolder.Controls.Add(m_FuJianControl);
            this.MaximizeBox = false;
        }

        private void button_pipefujian_Click(object sender, EventArgs e)
        {
            VerifyFujianModelLessEvent mle = new VerifyFujianModelLessEvent(this);
            mle.IsSel = true;
            m_FuJianmodelLessEvent.Execute(mle);

        }

        /// <summary>
        /// For a non-null selection, the first block's name is shown. The layer names of every
        /// picked block, duplicates included, become HideLayers in selection order.
        /// </summary>
        public void SelectBlocks(UIApplication uiapp)
        {
            List<CADBlockInfo> blackFujianDataList = GetFujianSelect(uiapp);
            if (blackFujianDataList != null)
            {
                textBox_FujianBlock.Text = blackFujianDataList[0].m_BlockName;

                List<string> strList = blackFujianDataList.Select(p => p.m_LayerName).ToList();
                m_HideLayers = strList;

            }
        }
        private void UnHideLayers(UIApplication uiapp)
        {
            if (m_dwgInst != null)
            {
                LinkedDwgHelper settingHelper = new LinkedDwgHelper(uiapp.ActiveUIDocument.Document, m_dwgInst);

                //New to hide all the layers here,just for easy to pick points
                settingHelper.DrawImpotInstance(false);

            }
            return;
        }

        /// <summary>
        /// The drawing is passed to DrawImpotInstance(false) before the references are dropped and
        /// the form closes. The config step only writes a log line.
        /// </summary>
        internal void CloseForm(UIApplication uiapp)
        {
            UnHideLayers(uiapp);

            WriteUserConfig();

            m_doc = null;
            m_modelLessEvent = null;
            this.Close();
        }
        /// <summary>
        /// Closing goes through the event with IsSel false rather than calling Close here, and the
        /// two log lines bracket that request.
        /// </summary>
        private void button_Close_Click(object sender, EventArgs e)
        {
            StaticMethod.WriteModelessLog(this.Name, "button_Close_Click", "进入消防Fujian退出按钮");

            VerifyFujianModelLessEvent mle = new VerifyFujianModelLessEvent(this);
            mle.IsSel = false;
            m_FuJianmodelLessEvent.Execute(mle);

            StaticMethod.WriteModelessLog(this.Name, "button_Close_Click", "消防Fujian退出按钮VerifyFujianModelLessEvent");
        }
        #endregion
        #region 方法实现
        /// <summary>
        /// Generation needs both a block selection and a drawing instance; without them, only the
        /// "no elements generated" message appears.
        /// </summary>
        public void GenRevitModel(UIApplication uiapp)
        {
            List<CADBlockInfo > blackFujianDataList = GetFujianSelect(uiapp);
            int ErrWhenPlace = 0, ExistDouble = 0;
            Level levelabove = null, levelfront = null;
            FamilySymbol fsAbove = null, fsFront = null;
           
            if (blackFujianDataList != null && m_dwgInst != null)
            {
                List<InstanceParameter> paralistAbove = m_FuJianControl.GetInstanceParameter(out levelabove, out fsAbove);
                List<InstanceParameter> paralistFront = m_FuJianControl.GetInstanceParameterFront(out levelfront, out fsFront);

                // The above and front families must sit on different levels. Equal levels stop
                // generation with a prompt, and nothing is placed.
                if (levelabove.Equals(levelfront))
                {
                    MessageBox.Show("管支架双头类型族基础标高重复设置，请重新选择！");
                }
                else
                {

                    // Layer and block names are taken from the same list in the same order, so
                    // index i of each describes the same picked block.
                    List<string> layerNameList = blackFujianDataList.Select(p => p.m_LayerName).ToList();
                    List<string> blockNameList = blackFujianDataList.Select(p => p.m_BlockName).ToList();
                    LinkedDwgHelper dwgHelper = new LinkedDwgHelper(uiapp.ActiveUIDocument.Document, m_dwgInst);
                    PipeSystem pipeSystem = new PipeSystem(StaticVariable.DACAccess);
                    StaticMethod.WriteModelessLog(this.Name, "GenRevitModel", "进入消防Fujian族类型转移D_PipeSystem");

                    // The success message follows this call without checking the two returned
                    // counts.
                    pipeSystem.ReplaceBlockFromCadintoFujianRevit(uiapp, layerNameList, blockNameList, levelabove, fsAbove, paralistAbove, levelfront, fsFront, paralistFront, out ErrWhenPlace, out ExistDouble);

                    FormMessageBox frmBox = new FormMessageBox("已生成管支吊双头类型族", "", false, "数据提示", "");
                    frmBox.Show();
                }

            }
            else
            {
                FormMessageBox frmBox = new FormMessageBox("没有图元生成，请检查参数设置", "", false, "数据提示", "");
                frmBox.Show();
            }
        }
        #endregion

        private void FormPipeFujian_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        #region 用户配置文件
        private void WriteUserConfig()
        {
            ModelDataAccessHandler.LogAccessHandler.WriteLog("FormPipeFire WriteUserConfig ");

        }

        private void ReadUserConfig()
        {
            ModelDataAccessHandler.LogAccessHandler.WriteLog("FormPipeFire ReadUserConfig ");

        }
        #endregion

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label label_pipefujian;
        private System.Windows.Forms.TextBox textBox_FujianBlock;
        private System.Windows.Forms.Button button_pipefujian;
        private System.Windows.Forms.Panel panel_pipeFujianHolder;
        private System.Windows.Forms.TextBox textBox_ProgressInfo;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.Button button_Close;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label_pipefujian = new System.Windows.Forms.Label();
            this.textBox_FujianBlock = new System.Windows.Forms.TextBox();
            this.button_pipefujian = new System.Windows.Forms.Button();
            this.panel_pipeFujianHolder = new System.Windows.Forms.Panel();
            this.textBox_ProgressInfo = new System.Windows.Forms.TextBox();
            this.button_GenRevitModel = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_pipefujian
            // 
            this.label_pipefujian.AutoSize = true;
            this.label_pipefujian.Location = new System.Drawing.Point(12, 15);
            this.label_pipefujian.Name = "label_pipefujian";
            this.label_pipefujian.Size = new System.Drawing.Size(53, 12);
            this.label_pipefujian.TabIndex = 0;
            this.label_pipefujian.Text = "附件块：";
            // 
            // textBox_FujianBlock
            // 
            this.textBox_FujianBlock.Location = new System.Drawing.Point(71, 11);
            this.textBox_FujianBlock.Name = "textBox_FujianBlock";
            this.textBox_FujianBlock.ReadOnly = true;
            this.textBox_FujianBlock.Size = new System.Drawing.Size(265, 21);
            this.textBox_FujianBlock.TabIndex = 1;
            // 
            // button_pipefujian
            // 
            this.button_pipefujian.Location = new System.Drawing.Point(342, 11);
            this.button_pipefujian.Name = "button_pipefujian";
            this.button_pipefujian.Size = new System.Drawing.Size(26, 21);
            this.button_pipefujian.TabIndex = 2;
            this.button_pipefujian.Text = "...";
            this.button_pipefujian.UseVisualStyleBackColor = true;
            this.button_pipefujian.Click += new System.EventHandler(this.button_pipefujian_Click);
            // 
            // panel_pipeFujianHolder
            // 
            this.panel_pipeFujianHolder.Location = new System.Drawing.Point(12, 40);
            this.panel_pipeFujianHolder.Name = "panel_pipeFujianHolder";
            this.panel_pipeFujianHolder.Size = new System.Drawing.Size(356, 260);
            this.panel_pipeFujianHolder.TabIndex = 3;
            // 
            // textBox_ProgressInfo
            // 
            this.textBox_ProgressInfo.Location = new System.Drawing.Point(12, 306);
            this.textBox_ProgressInfo.Multiline = true;
            this.textBox_ProgressInfo.Name = "textBox_ProgressInfo";
            this.textBox_ProgressInfo.ReadOnly = true;
            this.textBox_ProgressInfo.Size = new System.Drawing.Size(356, 40);
            this.textBox_ProgressInfo.TabIndex = 4;
            // 
            // button_GenRevitModel
            // 
            this.button_GenRevitModel.Location = new System.Drawing.Point(212, 354);
            this.button_GenRevitModel.Name = "button_GenRevitModel";
            this.button_GenRevitModel.Size = new System.Drawing.Size(75, 23);
            this.button_GenRevitModel.TabIndex = 5;
            this.button_GenRevitModel.Text = "生成";
            this.button_GenRevitModel.UseVisualStyleBackColor = true;
            this.button_GenRevitModel.Click += new System.EventHandler(this.button_GenRevitModel_Click);
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(293, 354);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 6;
            this.button_Close.Text = "关闭";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // FormPipeFujian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 389);
            this.Controls.Add(this.label_pipefujian);
            this.Controls.Add(this.textBox_FujianBlock);
            this.Controls.Add(this.button_pipefujian);
            this.Controls.Add(this.panel_pipeFujianHolder);
            this.Controls.Add(this.textBox_ProgressInfo);
            this.Controls.Add(this.button_GenRevitModel);
            this.Controls.Add(this.button_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormPipeFujian";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "管支吊架附件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPipeFujian_FormClosed);
            this.Load += new System.EventHandler(this.FormPipeFujian_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
