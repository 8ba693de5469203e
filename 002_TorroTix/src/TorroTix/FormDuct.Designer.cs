using System;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

using CalreRen;
using CalreRen.UI;

namespace TorroTix
{
    partial class FormDuct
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
            this.textBox_FenGuanMaxLength = new System.Windows.Forms.TextBox();
            this.button_GenRevitModel = new System.Windows.Forms.Button();
            this.button_Measure = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.button_ClearLayers = new System.Windows.Forms.Button();
            this.button_SideLayer_Del = new System.Windows.Forms.Button();
            this.button_SideLayer_Add = new System.Windows.Forms.Button();
            this.groupBoxRound_SideLayer = new CalreRen.UI.GroupBoxRound();
            this.listBox_SideLayer = new System.Windows.Forms.ListBox();
            this.listBox_TextLayer = new System.Windows.Forms.ListBox();
            this.button_TextLayer_Del = new System.Windows.Forms.Button();
            this.button_TextLayer_Add = new System.Windows.Forms.Button();
            this.listBox_LineTextLayer = new System.Windows.Forms.ListBox();
            this.button_LineTextLayer_Del = new System.Windows.Forms.Button();
            this.button_LineTextLayer_Add = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox_FenGuanMaxLength
            // 
            this.textBox_FenGuanMaxLength.Location = new System.Drawing.Point(116, 423);
            this.textBox_FenGuanMaxLength.Name = "textBox_FenGuanMaxLength";
            this.textBox_FenGuanMaxLength.Size = new System.Drawing.Size(60, 22);
            this.textBox_FenGuanMaxLength.TabIndex = 79;
            this.textBox_FenGuanMaxLength.Text = "5000";
            this.textBox_FenGuanMaxLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button_GenRevitModel
            // 
            this.button_GenRevitModel.Location = new System.Drawing.Point(32, 471);
            this.button_GenRevitModel.Name = "button_GenRevitModel";
            this.button_GenRevitModel.Size = new System.Drawing.Size(164, 27);
            this.button_GenRevitModel.TabIndex = 78;
            this.button_GenRevitModel.Text = "创建Revit模型";
            this.button_GenRevitModel.UseVisualStyleBackColor = true;
            this.button_GenRevitModel.Click += new System.EventHandler(this.button_GenRevitModel_Click);
            // 
            // button_Measure
            // 
            this.button_Measure.Location = new System.Drawing.Point(202, 471);
            this.button_Measure.Name = "button_Measure";
            this.button_Measure.Size = new System.Drawing.Size(158, 27);
            this.button_Measure.TabIndex = 80;
            this.button_Measure.Text = "选CAD建筑图标高线";
            this.button_Measure.UseVisualStyleBackColor = true;
            this.button_Measure.Click += new System.EventHandler(this.button_Measure_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Close.Location = new System.Drawing.Point(288, 523);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(72, 27);
            this.btn_Close.TabIndex = 30;
            this.btn_Close.Text = "关闭";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(29, 417);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(87, 33);
            this.label6.TabIndex = 85;
            this.label6.Text = "分管段最大\r\n距离(mm)";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button_ClearLayers
            // 
            this.button_ClearLayers.Location = new System.Drawing.Point(209, 420);
            this.button_ClearLayers.Name = "button_ClearLayers";
            this.button_ClearLayers.Size = new System.Drawing.Size(117, 27);
            this.button_ClearLayers.TabIndex = 48;
            this.button_ClearLayers.Text = "清空图层";
            this.button_ClearLayers.UseVisualStyleBackColor = true;
            this.button_ClearLayers.Click += new System.EventHandler(this.button_ClearLayers_Click);
            // 
            // button_SideLayer_Del
            // 
            this.button_SideLayer_Del.Location = new System.Drawing.Point(242, 61);
            this.button_SideLayer_Del.Name = "button_SideLayer_Del";
            this.button_SideLayer_Del.Size = new System.Drawing.Size(83, 29);
            this.button_SideLayer_Del.TabIndex = 58;
            this.button_SideLayer_Del.Text = "删除图层";
            this.button_SideLayer_Del.UseVisualStyleBackColor = true;
            this.button_SideLayer_Del.Click += new System.EventHandler(this.button_Layer_Del_Click);
            // 
            // button_SideLayer_Add
            // 
            this.button_SideLayer_Add.Location = new System.Drawing.Point(242, 31);
            this.button_SideLayer_Add.Name = "button_SideLayer_Add";
            this.button_SideLayer_Add.Size = new System.Drawing.Size(83, 29);
            this.button_SideLayer_Add.TabIndex = 57;
            this.button_SideLayer_Add.Text = "添加图层";
            this.button_SideLayer_Add.UseVisualStyleBackColor = true;
            this.button_SideLayer_Add.Click += new System.EventHandler(this.button_Layer_Add_Click);
            // 
            // groupBoxRound_SideLayer
            // 
            this.groupBoxRound_SideLayer.IsCornerRadius = true;
            this.groupBoxRound_SideLayer.Location = new System.Drawing.Point(6, 8);
            this.groupBoxRound_SideLayer.Name = "groupBoxRound_SideLayer";
            this.groupBoxRound_SideLayer.Size = new System.Drawing.Size(223, 128);
            this.groupBoxRound_SideLayer.TabIndex = 59;
            this.groupBoxRound_SideLayer.TabStop = false;
            this.groupBoxRound_SideLayer.Text = "侧栏面图纸图层";
            // 
            // listBox_SideLayer
            // 
            this.listBox_SideLayer.FormattingEnabled = true;
            this.listBox_SideLayer.ItemHeight = 15;
            this.listBox_SideLayer.Location = new System.Drawing.Point(18, 28);
            this.listBox_SideLayer.Name = "listBox_SideLayer";
            this.listBox_SideLayer.Size = new System.Drawing.Size(219, 94);
            this.listBox_SideLayer.TabIndex = 60;
            // 
            // listBox_TextLayer
            // 
            this.listBox_TextLayer.FormattingEnabled = true;
            this.listBox_TextLayer.ItemHeight = 15;
            this.listBox_TextLayer.Location = new System.Drawing.Point(9, 157);
            this.listBox_TextLayer.Name = "listBox_TextLayer";
            this.listBox_TextLayer.Size = new System.Drawing.Size(219, 79);
            this.listBox_TextLayer.TabIndex = 63;
            // 
            // button_TextLayer_Del
            // 
            this.button_TextLayer_Del.Location = new System.Drawing.Point(243, 189);
            this.button_TextLayer_Del.Name = "button_TextLayer_Del";
            this.button_TextLayer_Del.Size = new System.Drawing.Size(83, 29);
            this.button_TextLayer_Del.TabIndex = 62;
            this.button_TextLayer_Del.Text = "删除图层";
            this.button_TextLayer_Del.UseVisualStyleBackColor = true;
            this.button_TextLayer_Del.Click += new System.EventHandler(this.button_Layer_Del_Click);
            // 
            // button_TextLayer_Add
            // 
            this.button_TextLayer_Add.Location = new System.Drawing.Point(243, 158);
            this.button_TextLayer_Add.Name = "button_TextLayer_Add";
            this.button_TextLayer_Add.Size = new System.Drawing.Size(83, 29);
            this.button_TextLayer_Add.TabIndex = 61;
            this.button_TextLayer_Add.Text = "添加图层";
            this.button_TextLayer_Add.UseVisualStyleBackColor = true;
            this.button_TextLayer_Add.Click += new System.EventHandler(this.button_Layer_Add_Click);
            // 
            // listBox_LineTextLayer
            // 
            this.listBox_LineTextLayer.FormattingEnabled = true;
            this.listBox_LineTextLayer.ItemHeight = 15;
            this.listBox_LineTextLayer.Location = new System.Drawing.Point(7, 292);
            this.listBox_LineTextLayer.Name = "listBox_LineTextLayer";
            this.listBox_LineTextLayer.Size = new System.Drawing.Size(219, 94);
            this.listBox_LineTextLayer.TabIndex = 66;
            // 
            // button_LineTextLayer_Del
            // 
            this.button_LineTextLayer_Del.Location = new System.Drawing.Point(241, 324);
            this.button_LineTextLayer_Del.Name = "button_LineTextLayer_Del";
            this.button_LineTextLayer_Del.Size = new System.Drawing.Size(84, 29);
            this.button_LineTextLayer_Del.TabIndex = 65;
            this.button_LineTextLayer_Del.Text = "删除图层";
            this.button_LineTextLayer_Del.UseVisualStyleBackColor = true;
            this.button_LineTextLayer_Del.Click += new System.EventHandler(this.button_Layer_Del_Click);
            // 
            // button_LineTextLayer_Add
            // 
            this.button_LineTextLayer_Add.Location = new System.Drawing.Point(241, 293);
            this.button_LineTextLayer_Add.Name = "button_LineTextLayer_Add";
            this.button_LineTextLayer_Add.Size = new System.Drawing.Size(84, 29);
            this.button_LineTextLayer_Add.TabIndex = 64;
            this.button_LineTextLayer_Add.Text = "添加图层";
            this.button_LineTextLayer_Add.UseVisualStyleBackColor = true;
            this.button_LineTextLayer_Add.Click += new System.EventHandler(this.button_Layer_Add_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 270);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 15);
            this.label3.TabIndex = 82;
            this.label3.Text = "风口中心图层";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 15);
            this.label2.TabIndex = 81;
            this.label2.Text = "文本线";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 15);
            this.label1.TabIndex = 80;
            this.label1.Text = "平面框线";
            // 
            // FormDuct
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(354, 560);
            this.Controls.Add(this.groupBoxRound_SideLayer);
            this.Controls.Add(this.textBox_FenGuanMaxLength);
            this.Controls.Add(this.button_GenRevitModel);
            this.Controls.Add(this.button_Measure);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button_ClearLayers);
            this.Controls.Add(this.button_SideLayer_Del);
            this.Controls.Add(this.button_SideLayer_Add);
            this.Controls.Add(this.listBox_LineTextLayer);
            this.Controls.Add(this.button_LineTextLayer_Del);
            this.Controls.Add(this.button_LineTextLayer_Add);
            this.Controls.Add(this.listBox_TextLayer);
            this.Controls.Add(this.button_TextLayer_Del);
            this.Controls.Add(this.button_TextLayer_Add);
            this.Controls.Add(this.listBox_SideLayer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.groupBoxRound_SideLayer.SendToBack();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDuct";
            this.Text = "CAD风管制作";
            this.Load += new System.EventHandler(this.FormDuct_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormDuct_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private TextBox textBox_FenGuanMaxLength;
        private Button button_GenRevitModel;
        private Button button_Measure;
        private Button btn_Close;
        private Label label6;
        private Button button_ClearLayers;
        private Button button_SideLayer_Del;
        private Button button_SideLayer_Add;
        private GroupBoxRound groupBoxRound_SideLayer;
        private ListBox listBox_SideLayer;
        private ListBox listBox_TextLayer;
        private Button button_TextLayer_Del;
        private Button button_TextLayer_Add;
        private ListBox listBox_LineTextLayer;
        private Button button_LineTextLayer_Del;
        private Button button_LineTextLayer_Add;
        private Label label3;
        private Label label2;
        private Label label1;


    }
}
