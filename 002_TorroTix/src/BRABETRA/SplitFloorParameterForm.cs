/*
 * Dialog that collects options for splitting floors: it shows the FloorsManager's Walkouts strings
 * in a checked list and, on OK, appends the checked names to the static
 * Floor.SplitFloorParameters.NameList and sets its offset fields. Load reads floorManager, so the
 * two-argument constructor is the one that can be shown. Whether the wall group is usable is
 * tracked by counting radioButton1's CheckedChanged events. The select-all, select-none and invert
 * buttons each loop over every list item.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CalreRen.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;

using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Events;
using Floor = BRABETRA.FloorSplit.Floor;

namespace BRABETRA
{
    public class SplitFloorParameterForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source of the Walkouts names; it stays null when the parameterless constructor is used.
        /// </summary>
        private FloorsManager floorManager;
        private Autodesk.Revit.UI.ExternalCommandData commandData;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.Button cancel_button;
        private System.Windows.Forms.Button btn_all_wall;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button btn_wall_reverse;
        private System.Windows.Forms.Button btn_none_wall;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.CheckBox radioButton3;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Counts CheckedChanged events from radioButton1 in this dialog, so it is odd while
        /// radioButton1 is checked.
        /// </summary>
        private int WallCount { get; set; } //有标高墙的计数
        public SplitFloorParameterForm()
        {
            InitializeComponent();
        }
        public SplitFloorParameterForm(FloorsManager floorManager, ref ExternalCommandData commandData)
        {
            InitializeComponent();
            this.floorManager = floorManager;
            this.commandData = commandData;

            #region Walkout
            // Only null is guarded here; Load treats an empty list the same way by disabling the
            // group.
            if (floorManager.Walkouts!=null)
            {
                foreach (string wall in floorManager.Walkouts)
                {
                    checkedListBox1.Items.Add(wall);
                }
            }
            #endregion
        }
        private void SplitFloorParameterForm_Load(object sender, EventArgs e)
        {
            // Setting Checked raises CheckedChanged, which moves WallCount from 0 to 1 and enables
            // the group before the empty check below may disable it again.
            this.radioButton1.Checked = true;
            this.radioButton3.Checked = true;
            if (floorManager.Walkouts == null || floorManager.Walkouts.Count==0)
            {
                groupBox1.Enabled = false;
            }
          
            else
            {
                // Index 0 exists because the count is nonzero in this branch; only the first name
                // starts ticked.
                checkedListBox1.SetItemChecked(0, true);
            }
        }
        /// <summary>
        /// 执取生成楼板命令的具体代码
        /// </summary>
        private void ok_button_Click(object sender, EventArgs e)
        {
            // Both branches append the checked names without clearing NameList first.
            switch (this.radioButton1.Checked)
            {
                case true:
                    {
                        foreach (var item in checkedListBox1.CheckedItems)
                        {
                            Floor.SplitFloorParameters.NameList.Add(item.ToString());
                        }
                        // ok_button also has DialogResult.OK set in InitializeComponent, so the
                        // dialog closes with OK either way.
                        this.DialogResult = DialogResult.OK;
                        Floor.SplitFloorParameters.hasOffSet = false;
                        break;
                    }
                case false:
                    {

                        foreach (var item in checkedListBox1.CheckedItems)
                        {
                            Floor.SplitFloorParameters.NameList.Add(item.ToString());
                        }
                        this.DialogResult = DialogResult.OK;
                        Floor.SplitFloorParameters.hasOffSet = true;
                        // Only this branch writes the three offsets, all as 0; the other branch
                        // leaves their values as they were.
                        Floor.SplitFloorParameters.FloorMarkOffSet = 0;
                        Floor.SplitFloorParameters.DTABOffSet = 0;
                        Floor.SplitFloorParameters.LocDtOffSet = 0;
                        break;
                    }
            }
        }
        private void cancel_button_Click(object sender, EventArgs e)
        {

        }
        private void walledge_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Each check and each uncheck raises this once, so odd and even counts alternate.
            WallCount++;
            // Worked example: Load's check makes the count 1, so the group is enabled; picking
            // radioButton2 unchecks radioButton1, giving 2 and disabling it; picking radioButton1
            // again gives 3 and enables it.
            if (WallCount % 2 == 1)
            {
                groupBox1.Enabled = true;
            }
            else
            {
                groupBox1.Enabled = false;
            }
        }
        /// <summary>
        /// Wired to btn_all_wall in InitializeComponent; it ticks every item.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            int tags = checkedListBox1.Items.Count;
            for(int i = 0; i < tags; i++)
            {
                checkedListBox1.SetItemChecked(i, true);
            }

        }
        private void btn_none_wall_Click(object sender, EventArgs e)
        {
            int tags = checkedListBox1.Items.Count;
            for (int i = 0; i < tags; i++)
            {
                checkedListBox1.SetItemChecked(i, false);
            }
        }
        private void btn_wall_reverse_Click(object sender, EventArgs e)
        {
            int tags = checkedListBox1.Items.Count;
            bool r;
            // Inverts each item separately, so ticked names become unticked and the reverse.
            for (int i = 0; i < tags; i++)
            {
                r = checkedListBox1.GetItemChecked(i);
                checkedListBox1.SetItemChecked(i, !r);
            }
        }
        private void label3_Click(object sender, EventArgs e)
        {

        }
        protected override void Dispose(bool disposing)
        {
            
            // The components container is created in InitializeComponent, so the null check
            // matters only if disposal happens before that runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the wall group holds the list, its three buttons and the hint label,
        /// while radioButton1, radioButton2, the radioButton3 check box and the OK and Cancel
        /// buttons sit directly on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitFloorParameterForm));
            this.ok_button = new System.Windows.Forms.Button();
            this.cancel_button = new System.Windows.Forms.Button();
            this.btn_all_wall = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.btn_wall_reverse = new System.Windows.Forms.Button();
            this.btn_none_wall = new System.Windows.Forms.Button();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_button.Location = new System.Drawing.Point(127, 301);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(70, 26);
            this.ok_button.TabIndex = 0;
            this.ok_button.Text = "确定";
            this.ok_button.UseVisualStyleBackColor = true;
            this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
            // 
            // cancel_button
            // 
            this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_button.Location = new System.Drawing.Point(213, 301);
            this.cancel_button.Name = "cancel_button";
            this.cancel_button.Size = new System.Drawing.Size(70, 26);
            this.cancel_button.TabIndex = 1;
            this.cancel_button.Text = "取消";
            this.cancel_button.UseVisualStyleBackColor = true;
            this.cancel_button.Click += new System.EventHandler(this.cancel_button_Click);
            // 
            // btn_all_wall
            // 
            this.btn_all_wall.Location = new System.Drawing.Point(9, 227);
            this.btn_all_wall.Name = "btn_all_wall";
            this.btn_all_wall.Size = new System.Drawing.Size(49, 35);
            this.btn_all_wall.TabIndex = 2;
            this.btn_all_wall.Text = "全选";
            this.btn_all_wall.UseVisualStyleBackColor = true;
            this.btn_all_wall.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.HorizontalScrollbar = true;
            this.checkedListBox1.Location = new System.Drawing.Point(8, 20);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(276, 201);
            this.checkedListBox1.TabIndex = 3;
            // 
            // btn_wall_reverse
            // 
            this.btn_wall_reverse.Location = new System.Drawing.Point(172, 227);
            this.btn_wall_reverse.Name = "btn_wall_reverse";
            this.btn_wall_reverse.Size = new System.Drawing.Size(57, 35);
            this.btn_wall_reverse.TabIndex = 2;
            this.btn_wall_reverse.Text = "反选";
            this.btn_wall_reverse.UseVisualStyleBackColor = true;
            this.btn_wall_reverse.Click += new System.EventHandler(this.btn_wall_reverse_Click);
            // 
            // btn_none_wall
            // 
            this.btn_none_wall.Location = new System.Drawing.Point(81, 227);
            this.btn_none_wall.Name = "btn_none_wall";
            this.btn_none_wall.Size = new System.Drawing.Size(53, 35);
            this.btn_none_wall.TabIndex = 2;
            this.btn_none_wall.Text = "全否";
            this.btn_none_wall.UseVisualStyleBackColor = true;
            this.btn_none_wall.Click += new System.EventHandler(this.btn_none_wall_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(21, 151);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(85, 16);
            this.radioButton1.TabIndex = 4;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "偏移楼板标高";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.walledge_radioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(21, 180);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(97, 16);
            this.radioButton2.TabIndex = 4;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "不偏移楼板标高";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(21, 212);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(109, 16);
            this.radioButton3.TabIndex = 4;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "将空包面积移入";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.BorderThickness = 2;
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btn_wall_reverse);
            this.groupBox1.Controls.Add(this.checkedListBox1);
            this.groupBox1.Controls.Add(this.btn_none_wall);
            this.groupBox1.Controls.Add(this.btn_all_wall);
            this.groupBox1.Location = new System.Drawing.Point(10, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RadioButtonCheckedPadding = 7;
            this.groupBox1.Size = new System.Drawing.Size(294, 259);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "勾画楼板墙";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 247);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "✔ 以下墙用来勾画楼面边界线";
            // 
            // SplitFloorParameterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 332);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.cancel_button);
            this.Controls.Add(this.ok_button);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplitFloorParameterForm";
            this.Text = "拆分楼板参数";
            this.Load += new System.EventHandler(this.SplitFloorParameterForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
    }
   
}
