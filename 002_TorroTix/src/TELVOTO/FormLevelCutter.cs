/*
 * Lets the user tick levels of a Revit document and choose what to cut: walls, columns, both, or
 * slabs when neither box is checked, plus a gap and an offset. The document constructor loads the
 * levels, and the Load handler fills the checked list and pre-ticks the level of the active floor
 * plan. On OK, the public fields selectedLevels, cutObjectType, mGap and mOffset hold the result,
 * and DialogResult is OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace TELVOTO
{
    public partial class FormLevelCutter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned only in btnOK_Click, in list order, so it stays null when the dialog is
        /// cancelled.
        /// </summary>
        public List<Level> selectedLevels;
        /// <summary>
        /// Levels read from the document at construction; null when the parameterless constructor
        /// is used.
        /// </summary>
        List<Level> mLevels;
        public Autodesk.Revit.DB.Document mDoc;
        public CutObjectType cutObjectType;
        /// <summary>
        /// Parsed from tbGap on every OK, whichever object type is chosen.
        /// </summary>
        public double mGap;
        /// <summary>
        /// Parsed from tbOffset only for the wall types, and set to 0 for slab and column.
        /// </summary>
        public double mOffset;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckedListBox CLBLevel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnInvert;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox CBColumn;
        private System.Windows.Forms.CheckBox CBWall;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbGap;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbOffset;
        private System.Windows.Forms.Label label6;

        public FormLevelCutter()
        {
            InitializeComponent();
        }

        public FormLevelCutter(Autodesk.Revit.DB.Document doc)
        {
            InitializeComponent();
            mDoc = doc;
            mLevels = doc.GetLevels();
        }

        /// <summary>
        /// Converts the gap text first, so empty or non-numeric gap text in any mode lands in the
        /// catch with the gap warning, and the dialog stays open. The check boxes map as follows:
        /// wall only gives Wall, wall and column give WallColumn, column only gives Column, and
        /// neither gives Slab.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.mGap = Convert.ToDouble(this.tbGap.Text);

                if (CBWall.Checked == true)
                {
                    if (this.tbGap.Text != "")
                    {
                        if (CBColumn.Checked == false)
                        {
                            this.cutObjectType = CutObjectType.Wall;
                        }
                        else if (CBColumn.Checked == true)
                        {
                            this.cutObjectType = CutObjectType.WallColumn;
                        }

                        // A non-numeric offset also lands in the catch, which shows the same gap
                        // warning.
                        this.mOffset = Convert.ToDouble(this.tbOffset.Text);
                    }
                    else
                    {
                        MessageBox.Show("간격 오차을 입력해 주시기 바랍니다.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    if (CBColumn.Checked == false)
                    {
                        this.cutObjectType = CutObjectType.Slab;
                        this.mOffset = 0;
                    }
                    else
                    {
                        this.cutObjectType = CutObjectType.Column;
                        this.mOffset = 0;
                    }
                }

                // Collects checked items by index. An OK with nothing ticked returns an empty
                // list.
                selectedLevels = new List<Level>();

                for (int i = 0; i < CLBLevel.Items.Count; i++)
                {
                    if (CLBLevel.GetItemChecked(i) == true)
                    {
                        selectedLevels.Add((Level)CLBLevel.Items[i]);
                    }
                }

                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("간격오차 값을 올바르게 입력해 주시기 바랍니다.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Turns the level list and its three selection buttons on or off together.
        /// </summary>
        private void EnableSelectedMode(bool enable)
        {
            CLBLevel.Enabled = enable;
            btnSelectAll.Enabled = enable;
            btnSelectNone.Enabled = enable;
            btnInvert.Enabled = enable;
        }

        /// <summary>
        /// Without a document the dialog closes during load. In a floor plan, every level whose
        /// name equals the name of the view's generating level is ticked; because the comparison is
        /// by name, levels sharing that name are all ticked. In other views every level starts
        /// unticked.
        /// </summary>
        private void FormSelectLevels_Load(object sender, EventArgs e)
        {
            if (mDoc == null)
            {
                MessageBox.Show("이 명령(층바닥벽몰딩)을 실행하려면 Revit 프로젝트를 열어주세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            var activeView = mDoc.ActiveView;

            if (activeView.ViewType == ViewType.FloorPlan)
            {

                foreach (Level item in mLevels)
                {
                    if (((ViewPlan)activeView).GenLevel.Name == item.Name)
                        CLBLevel.Items.Add(item, true);
                    else
                        CLBLevel.Items.Add(item, false);
                }
            }
            else
            {
                foreach (Level item in mLevels)
                {
                    CLBLevel.Items.Add(item, false);
                }
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CLBLevel.Items.Count; i++)
                CLBLevel.SetItemChecked(i, true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CLBLevel.Items.Count; i++)
                CLBLevel.SetItemChecked(i, false);
        }

        private void btnInvert_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CLBLevel.Items.Count; i++)
            {
                if (CLBLevel.GetItemChecked(i) == true)
                    CLBLevel.SetItemChecked(i, false);
                else
                    CLBLevel.SetItemChecked(i, true);
            }
        }

        private void radioCurrent_Click(object sender, EventArgs e)
        {
            EnableSelectedMode(false);
        }

        private void radioSelect_Click(object sender, EventArgs e)
        {
            EnableSelectedMode(true);
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
