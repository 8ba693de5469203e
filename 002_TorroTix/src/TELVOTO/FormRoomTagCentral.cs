/*
 * Collects the settings for room tagging: the levels to work on, a tag-all-rooms flag and, through
 * FormRoomModelText, a view name built from a room text expression. The document constructor loads
 * the levels and sets showBox to -1. The Load handler fills the level list according to the active
 * view type and showBox. OK hands selectedLevels and tagAllRoom back through public fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace TELVOTO
{
    public partial class FormRoomTagCentral : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned only in btnOK_Click, in list order.
        /// </summary>
        public List<Level> selectedLevels;
        List<Level> mLevels;
        public Document mDoc;
        public string selectMode;
        public string startCommand;
        public int tempView;
        /// <summary>
        /// Mode switch. The value -1, set by the document constructor, keeps EnableSelectedMode
        /// from touching radioCurrent. A value of 1 makes Load skip both the pre-ticking and the
        /// disabling of the list.
        /// </summary>
        public int showBox;
        public double topOffset;
        public double bottomOffset;
        /// <summary>
        /// Set only when FormRoomModelText returns OK, as the Windows user name, a fixed Korean
        /// label and the expression, joined with underscores.
        /// </summary>
        public string viewName;
        public bool tagAllRoom;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckedListBox CLBLevel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioCurrent;
        private System.Windows.Forms.RadioButton radioSelect;
        private System.Windows.Forms.Button btnInvert;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnCustomRoomString;
        private System.Windows.Forms.CheckBox chkTagAllRoom;

        public FormRoomTagCentral()
        {
        }

        public FormRoomTagCentral(Document doc)
        {
            InitializeComponent();
            mDoc = doc;
            mLevels = doc.GetLevels();
            this.showBox = -1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            selectedLevels = new List<Level>();

            for (int i = 0; i < CLBLevel.Items.Count; i++)
            {
                if (CLBLevel.GetItemChecked(i) == true)
                    selectedLevels.Add((Level)CLBLevel.Items[i]);
            }

            this.tagAllRoom = this.chkTagAllRoom.Checked;
            DialogResult = DialogResult.OK;
            this.Close();
            return;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Toggles the list and its three buttons, and radioCurrent as well unless showBox is -1.
        /// </summary>
        private void EnableSelectedMode(bool enable)
        {
            CLBLevel.Enabled = enable;
            btnSelectAll.Enabled = enable;
            btnSelectNone.Enabled = enable;
            btnInvert.Enabled = enable;

            if (this.showBox != -1)
                radioCurrent.Enabled = enable;
        }

        /// <summary>
        /// Disables the custom-string button at the start. In a floor plan with showBox other than
        /// 1, the level named like the view's generating level is pre-ticked. In sections, ceiling
        /// plans, elevations and all other views, the list is disabled unless showBox is 1, select
        /// mode is checked, radioCurrent is hidden and no level is pre-ticked.
        /// </summary>
        private void FormSelectLevels_Load(object sender, EventArgs e)
        {
            btnCustomRoomString.Enabled = false;

            if (mDoc == null)
            {
                MessageBox.Show("이 명령(룸태그)을 실행하려면 Revit 프로젝트를 열어주세요.", "KR MOArch", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return;
            }
            
            var activeView = mDoc.ActiveView;

            if (activeView.ViewType == ViewType.FloorPlan)
            {
                if (this.showBox != 1)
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
            else if (activeView.ViewType == ViewType.Section || activeView.ViewType == ViewType.CeilingPlan || activeView.ViewType == ViewType.Elevation)
            {
                if (this.showBox != 1)
                    EnableSelectedMode(false);

                radioSelect.Checked = true;
                foreach (Level item in mLevels)
                {
                    CLBLevel.Items.Add(item, false);
                }

                radioCurrent.Visible = false;
            }
            else
            {
                if (this.showBox != 1)
                    EnableSelectedMode(false);

                radioCurrent.Visible = false;
                radioSelect.Checked = true;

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

        /// <summary>
        /// Opens FormRoomModelText on the same document. A Cancel leaves viewName unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FormRoomModelText formModelText = new FormRoomModelText(this.mDoc);

            if (formModelText.ShowDialog() == DialogResult.OK)
            {
                this.viewName = System.Environment.UserName + "_실명사항정리_" + formModelText.FinalExpression;
            }
        }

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
