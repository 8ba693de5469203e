using System;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Plumbing;

using CalreRen;
using CalreRen.UI;

namespace TorroTix
{
    partial class FormDiNuanSystem
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_AllOffset = new System.Windows.Forms.TextBox();
            this.textBox_LinkedMaxLength = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBox_Link = new System.Windows.Forms.CheckBox();
            this.button_ClearLayer = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_CurveType = new System.Windows.Forms.ComboBox();
            this.button_SelLineTextLayer = new System.Windows.Forms.Button();
            this.textBox_LineTextLayer = new System.Windows.Forms.TextBox();
            this.button_SelTextLayer = new System.Windows.Forms.Button();
            this.textBox_TextLayer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button_SelLayer = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Layer = new System.Windows.Forms.TextBox();
            this.label_Layer = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox_Level = new System.Windows.Forms.ComboBox();
            this.button_Close = new System.Windows.Forms.Button();
            this.button_GenRevitModel = new System.Windows.Forms.Button();
            this.textBox_ProgressInfo = new System.Windows.Forms.TextBox();
            this.group_PipeDiameter = new CalreRen.UI.GroupBoxRound();
            this.checkBox_AutoFillet = new System.Windows.Forms.CheckBox();
            this.textBox_Filletradius = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_AllDiameter = new System.Windows.Forms.TextBox();
            this.radioButton_RevitDiameter = new System.Windows.Forms.RadioButton();
            this.radioButton_CadDiameter = new System.Windows.Forms.RadioButton();
            this.label_Info = new System.Windows.Forms.Label();
            this.comboBox_SystemType = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.button_Measure = new System.Windows.Forms.Button();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.group_PipeDiameter.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(37, 195);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(116, 33);
            this.label7.TabIndex = 67;
            this.label7.Text = "所有图元相对\r\n标高的偏移";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_AllOffset
            // 
            this.textBox_AllOffset.Location = new System.Drawing.Point(152, 201);
            this.textBox_AllOffset.Name = "textBox_AllOffset";
            this.textBox_AllOffset.Size = new System.Drawing.Size(104, 22);
            this.textBox_AllOffset.TabIndex = 66;
            this.textBox_AllOffset.Text = "0";
            this.textBox_AllOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox_LinkedMaxLength
            // 
            this.textBox_LinkedMaxLength.Location = new System.Drawing.Point(155, 169);
            this.textBox_LinkedMaxLength.Name = "textBox_LinkedMaxLength";
            this.textBox_LinkedMaxLength.Size = new System.Drawing.Size(204, 22);
            this.textBox_LinkedMaxLength.TabIndex = 64;
            this.textBox_LinkedMaxLength.Text = "5000";
            this.textBox_LinkedMaxLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 174);
            this.label8.Name = "label8";
            this.label8.TabIndex = 63;
            this.label8.Text = "最大连接长度";
            // 
            // checkBox_Link
            // 
            this.checkBox_Link.AutoSize = true;
            this.checkBox_Link.Location = new System.Drawing.Point(287, 142);
            this.checkBox_Link.Name = "checkBox_Link";
            this.checkBox_Link.Size = new System.Drawing.Size(97, 19);
            this.checkBox_Link.TabIndex = 62;
            this.checkBox_Link.Text = "自动构件连接";
            this.checkBox_Link.UseVisualStyleBackColor = true;
            this.checkBox_Link.CheckedChanged += new System.EventHandler(this.checkBox_Link_CheckedChanged);
            // 
            // button_ClearLayer
            // 
            this.button_ClearLayer.Location = new System.Drawing.Point(332, 364);
            this.button_ClearLayer.Name = "button_ClearLayer";
            this.button_ClearLayer.Size = new System.Drawing.Size(117, 32);
            this.button_ClearLayer.TabIndex = 52;
            this.button_ClearLayer.Text = "清空选择图纸图层";
            this.button_ClearLayer.UseVisualStyleBackColor = true;
            this.button_ClearLayer.Click += new System.EventHandler(this.button_ClearLayer_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 112);
            this.label1.Name = "label1";
            this.label1.TabIndex = 51;
            this.label1.Text = "管线创建方式";
            // 
            // comboBox_CurveType
            // 
            this.comboBox_CurveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_CurveType.FormattingEnabled = true;
            this.comboBox_CurveType.Location = new System.Drawing.Point(148, 108);
            this.comboBox_CurveType.Name = "comboBox_CurveType";
            this.comboBox_CurveType.Size = new System.Drawing.Size(231, 23);
            this.comboBox_CurveType.TabIndex = 50;
            // 
            // button_SelLineTextLayer
            // 
            this.button_SelLineTextLayer.Location = new System.Drawing.Point(332, 296);
            this.button_SelLineTextLayer.Name = "button_SelLineTextLayer";
            this.button_SelLineTextLayer.Size = new System.Drawing.Size(106, 27);
            this.button_SelLineTextLayer.TabIndex = 43;
            this.button_SelLineTextLayer.Text = "选择图纸图层";
            this.button_SelLineTextLayer.UseVisualStyleBackColor = true;
            this.button_SelLineTextLayer.Click += new System.EventHandler(this.button_SelLineTextLayer_Click);
            // 
            // textBox_LineTextLayer
            // 
            this.textBox_LineTextLayer.Location = new System.Drawing.Point(16, 297);
            this.textBox_LineTextLayer.Name = "textBox_LineTextLayer";
            this.textBox_LineTextLayer.ReadOnly = true;
            this.textBox_LineTextLayer.Size = new System.Drawing.Size(309, 22);
            this.textBox_LineTextLayer.TabIndex = 42;
            // 
            // button_SelTextLayer
            // 
            this.button_SelTextLayer.Location = new System.Drawing.Point(332, 265);
            this.button_SelTextLayer.Name = "button_SelTextLayer";
            this.button_SelTextLayer.Size = new System.Drawing.Size(106, 27);
            this.button_SelTextLayer.TabIndex = 41;
            this.button_SelTextLayer.Text = "选择图纸图层";
            this.button_SelTextLayer.UseVisualStyleBackColor = true;
            this.button_SelTextLayer.Click += new System.EventHandler(this.button_SelTextLayer_Click);
            // 
            // textBox_TextLayer
            // 
            this.textBox_TextLayer.Location = new System.Drawing.Point(16, 265);
            this.textBox_TextLayer.Name = "textBox_TextLayer";
            this.textBox_TextLayer.ReadOnly = true;
            this.textBox_TextLayer.Size = new System.Drawing.Size(309, 22);
            this.textBox_TextLayer.TabIndex = 40;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 249);
            this.label3.Name = "label3";
            this.label3.TabIndex = 39;
            this.label3.Text = "管线直径文本线图层";
            // 
            // button_SelLayer
            // 
            this.button_SelLayer.Location = new System.Drawing.Point(332, 234);
            this.button_SelLayer.Name = "button_SelLayer";
            this.button_SelLayer.Size = new System.Drawing.Size(106, 27);
            this.button_SelLayer.TabIndex = 38;
            this.button_SelLayer.Text = "选择图纸图层";
            this.button_SelLayer.UseVisualStyleBackColor = true;
            this.button_SelLayer.Click += new System.EventHandler(this.button_SelPipeLayer_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 280);
            this.label2.Name = "label2";
            this.label2.TabIndex = 37;
            this.label2.Text = "管线直径文字图层";
            // 
            // textBox_Layer
            // 
            this.textBox_Layer.Location = new System.Drawing.Point(16, 235);
            this.textBox_Layer.Name = "textBox_Layer";
            this.textBox_Layer.ReadOnly = true;
            this.textBox_Layer.Size = new System.Drawing.Size(309, 22);
            this.textBox_Layer.TabIndex = 36;
            // 
            // label_Layer
            // 
            this.label_Layer.AutoSize = true;
            this.label_Layer.Location = new System.Drawing.Point(18, 219);
            this.label_Layer.Name = "label_Layer";
            this.label_Layer.TabIndex = 35;
            this.label_Layer.Text = "管线图层";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 143);
            this.label5.Name = "label5";
            this.label5.TabIndex = 32;
            this.label5.Text = "选择标高";
            // 
            // comboBox_Level
            // 
            this.comboBox_Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Level.FormattingEnabled = true;
            this.comboBox_Level.Location = new System.Drawing.Point(150, 140);
            this.comboBox_Level.Name = "comboBox_Level";
            this.comboBox_Level.Size = new System.Drawing.Size(129, 23);
            this.comboBox_Level.TabIndex = 31;
            // 
            // button_Close
            // 
            this.button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Close.Location = new System.Drawing.Point(371, 545);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(78, 27);
            this.button_Close.TabIndex = 30;
            this.button_Close.Text = "关闭";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // button_GenRevitModel
            // 
            this.button_GenRevitModel.Location = new System.Drawing.Point(16, 545);
            this.button_GenRevitModel.Name = "button_GenRevitModel";
            this.button_GenRevitModel.Size = new System.Drawing.Size(164, 27);
            this.button_GenRevitModel.TabIndex = 29;
            this.button_GenRevitModel.Text = "创建Revit模型";
            this.button_GenRevitModel.UseVisualStyleBackColor = true;
            this.button_GenRevitModel.Click += new System.EventHandler(this.button_GenRevitModel_Click);
            // 
            // textBox_ProgressInfo
            // 
            this.textBox_ProgressInfo.Location = new System.Drawing.Point(16, 427);
            this.textBox_ProgressInfo.Multiline = true;
            this.textBox_ProgressInfo.Name = "textBox_ProgressInfo";
            this.textBox_ProgressInfo.ReadOnly = true;
            this.textBox_ProgressInfo.Size = new System.Drawing.Size(436, 111);
            this.textBox_ProgressInfo.TabIndex = 23;
            // 
            // group_PipeDiameter
            // 
            this.group_PipeDiameter.Controls.Add(this.checkBox_AutoFillet);
            this.group_PipeDiameter.Controls.Add(this.textBox_Filletradius);
            this.group_PipeDiameter.Controls.Add(this.label4);
            this.group_PipeDiameter.Controls.Add(this.textBox_AllDiameter);
            this.group_PipeDiameter.Controls.Add(this.radioButton_RevitDiameter);
            this.group_PipeDiameter.Controls.Add(this.radioButton_CadDiameter);
            this.group_PipeDiameter.Controls.Add(this.label7);
            this.group_PipeDiameter.Controls.Add(this.textBox_AllOffset);
            this.group_PipeDiameter.Controls.Add(this.textBox_LinkedMaxLength);
            this.group_PipeDiameter.Controls.Add(this.label8);
            this.group_PipeDiameter.Controls.Add(this.checkBox_Link);
            this.group_PipeDiameter.Controls.Add(this.button_ClearLayer);
            this.group_PipeDiameter.Controls.Add(this.label1);
            this.group_PipeDiameter.Controls.Add(this.comboBox_CurveType);
            this.group_PipeDiameter.Controls.Add(this.button_SelLineTextLayer);
            this.group_PipeDiameter.Controls.Add(this.textBox_LineTextLayer);
            this.group_PipeDiameter.Controls.Add(this.button_SelTextLayer);
            this.group_PipeDiameter.Controls.Add(this.textBox_TextLayer);
            this.group_PipeDiameter.Controls.Add(this.label3);
            this.group_PipeDiameter.Controls.Add(this.button_SelLayer);
            this.group_PipeDiameter.Controls.Add(this.label2);
            this.group_PipeDiameter.Controls.Add(this.textBox_Layer);
            this.group_PipeDiameter.Controls.Add(this.label_Layer);
            this.group_PipeDiameter.Controls.Add(this.label5);
            this.group_PipeDiameter.Controls.Add(this.comboBox_Level);
            this.group_PipeDiameter.Location = new System.Drawing.Point(16, 76);
            this.group_PipeDiameter.Name = "group_PipeDiameter";
            this.group_PipeDiameter.Size = new System.Drawing.Size(436, 345);
            this.group_PipeDiameter.TabIndex = 68;
            this.group_PipeDiameter.TabStop = false;
            this.group_PipeDiameter.Text = "设置";
            // 
            // checkBox_AutoFillet
            // 
            this.checkBox_AutoFillet.AutoSize = true;
            this.checkBox_AutoFillet.Enabled = false;
            this.checkBox_AutoFillet.Location = new System.Drawing.Point(309, 196);
            this.checkBox_AutoFillet.Name = "checkBox_AutoFillet";
            this.checkBox_AutoFillet.Size = new System.Drawing.Size(119, 19);
            this.checkBox_AutoFillet.TabIndex = 74;
            this.checkBox_AutoFillet.Text = "管件进行圆弧倒角";
            this.checkBox_AutoFillet.UseVisualStyleBackColor = true;
            this.checkBox_AutoFillet.CheckedChanged += new System.EventHandler(this.checkBox_AutoFillet_CheckedChanged);
            // 
            // textBox_Filletradius
            // 
            this.textBox_Filletradius.Enabled = false;
            this.textBox_Filletradius.Location = new System.Drawing.Point(362, 226);
            this.textBox_Filletradius.Name = "textBox_Filletradius";
            this.textBox_Filletradius.Size = new System.Drawing.Size(51, 22);
            this.textBox_Filletradius.TabIndex = 73;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new System.Drawing.Point(305, 231);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(51, 15);
            this.label4.TabIndex = 72;
            this.label4.Text = "半径(mm)";
            // 
            // textBox_AllDiameter
            // 
            this.textBox_AllDiameter.Enabled = false;
            this.textBox_AllDiameter.Location = new System.Drawing.Point(308, 163);
            this.textBox_AllDiameter.Name = "textBox_AllDiameter";
            this.textBox_AllDiameter.Size = new System.Drawing.Size(76, 22);
            this.textBox_AllDiameter.TabIndex = 70;
            // 
            // radioButton_RevitDiameter
            // 
            this.radioButton_RevitDiameter.AutoSize = true;
            this.radioButton_RevitDiameter.Location = new System.Drawing.Point(309, 145);
            this.radioButton_RevitDiameter.Name = "radioButton_RevitDiameter";
            this.radioButton_RevitDiameter.Size = new System.Drawing.Size(91, 19);
            this.radioButton_RevitDiameter.TabIndex = 71;
            this.radioButton_RevitDiameter.Text = "Revit直径值";
            this.radioButton_RevitDiameter.UseVisualStyleBackColor = true;
            // 
            // radioButton_CadDiameter
            // 
            this.radioButton_CadDiameter.AutoSize = true;
            this.radioButton_CadDiameter.Checked = true;
            this.radioButton_CadDiameter.Location = new System.Drawing.Point(155, 144);
            this.radioButton_CadDiameter.Name = "radioButton_CadDiameter";
            this.radioButton_CadDiameter.Size = new System.Drawing.Size(120, 19);
            this.radioButton_CadDiameter.TabIndex = 70;
            this.radioButton_CadDiameter.TabStop = true;
            this.radioButton_CadDiameter.Text = "CAD图直径文字";
            this.radioButton_CadDiameter.UseVisualStyleBackColor = true;
            // 
            // label_Info
            // 
            this.label_Info.AutoSize = true;
            this.label_Info.Location = new System.Drawing.Point(14, 404);
            this.label_Info.Name = "label_Info";
            this.label_Info.Size = new System.Drawing.Size(80, 15);
            this.label_Info.TabIndex = 69;
            this.label_Info.Text = "进度信息";
            this.label_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_SystemType
            // 
            this.comboBox_SystemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SystemType.FormattingEnabled = true;
            this.comboBox_SystemType.Location = new System.Drawing.Point(160, 26);
            this.comboBox_SystemType.Name = "comboBox_SystemType";
            this.comboBox_SystemType.Size = new System.Drawing.Size(279, 23);
            this.comboBox_SystemType.TabIndex = 52;
            this.comboBox_SystemType.SelectedIndexChanged += new System.EventHandler(this.comboBox_SystemType_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(33, 31);
            this.label10.Name = "label10";
            this.label10.TabIndex = 53;
            this.label10.Text = "系统类型";
            // 
            // button_Measure
            // 
            this.button_Measure.Location = new System.Drawing.Point(197, 545);
            this.button_Measure.Name = "button_Measure";
            this.button_Measure.Size = new System.Drawing.Size(158, 27);
            this.button_Measure.TabIndex = 70;
            this.button_Measure.Text = "导入CAD建筑图";
            this.button_Measure.UseVisualStyleBackColor = true;
            this.button_Measure.Click += new System.EventHandler(this.button_Measure_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox_SystemType);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Location = new System.Drawing.Point(9, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(446, 58);
            this.groupBox1.TabIndex = 71;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "系统和类型设置";
            // 
            // FormDiNuanSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 584);
            this.Controls.Add(this.button_Measure);
            this.Controls.Add(this.group_PipeDiameter);
            this.Controls.Add(this.textBox_ProgressInfo);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_GenRevitModel);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.label_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDiNuanSystem";
            this.Text = "CAD绘制地暖(QWT)";
            this.Load += new System.EventHandler(this.FormPipeSystem_Load);
            this.Shown += new System.EventHandler(this.FormPipeSystem_Shown);
            this.group_PipeDiameter.ResumeLayout(false);
            this.group_PipeDiameter.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private Label label7;
        private TextBox textBox_AllOffset;
        private TextBox textBox_LinkedMaxLength;
        private Label label8;
        private CheckBox checkBox_Link;
        private Button button_ClearLayer;
        private Label label1;
        private ComboBox comboBox_CurveType;
        private Button button_SelLineTextLayer;
        private TextBox textBox_LineTextLayer;
        private Button button_SelTextLayer;
        private TextBox textBox_TextLayer;
        private Label label3;
        private Button button_SelLayer;
        private Label label2;
        private TextBox textBox_Layer;
        private Label label_Layer;
        private Label label5;
        private ComboBox comboBox_Level;
        private Button button_Close;
        private Button button_GenRevitModel;
        private TextBox textBox_ProgressInfo;
        private GroupBoxRound group_PipeDiameter;
        private RadioButton radioButton_RevitDiameter;
        private RadioButton radioButton_CadDiameter;

        private Label label_Info;
        private ComboBox comboBox_SystemType;
        private Label label10;
        private Button button_Measure;
        private GroupBoxRound groupBox1;
        private TextBox textBox_AllDiameter;
        private CheckBox checkBox_AutoFillet;
        private TextBox textBox_Filletradius;
        private Label label4;
    }
}
