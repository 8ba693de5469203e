/*
 * Lets the user build a room text expression. At load it lists the distinct names of selected room
 * parameters found on the document's rooms, and double-clicking a name puts it into the expression
 * box between %%p markers. OK copies the box into FinalExpression and returns DialogResult.OK;
 * Cancel leaves FinalExpression unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace TELVOTO
{
    public partial class FormRoomModelText : System.Windows.Forms.Form
    {
        Document mDoc;
        /// <summary>
        /// Set only on OK. The box can be edited by hand after a double-click, and whatever text it
        /// holds is returned.
        /// </summary>
        public string FinalExpression;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox TBExpression;
        private System.Windows.Forms.ListBox LBFieldList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;

        public FormRoomModelText()
        {
            InitializeComponent();
        }

        public FormRoomModelText(Document doc)
        {
            InitializeComponent();
            mDoc = doc;
        }

        /// <summary>
        /// Walks every room from a RoomFilter collector and every parameter on each room. It keeps
        /// names that, after upper-casing, equal one of a fixed set of Korean and English names
        /// such as LEVEL, ROOM NAME, AREA and ROOM NUMBER. The list is sorted before display, and
        /// with no rooms it stays empty.
        /// </summary>
        private void FormRoomModelText_Load(object sender, EventArgs e)
        {
            FilteredElementCollector collector = new FilteredElementCollector(mDoc);
            List<string> fieldNames = new List<string>();

            foreach (Room item in collector.WherePasses(new RoomFilter()))
            {
                foreach (Parameter item2 in item.Parameters)
                {
                    if (item2.Definition.Name.ToUpper() == "층" ||
                        item2.Definition.Name.ToUpper() == "LEVEL" ||
                        item2.Definition.Name.ToUpper() == "공간명" ||
                        item2.Definition.Name.ToUpper() == "ROOM NAME" ||
                        item2.Definition.Name.ToUpper() == "면적" ||
                        item2.Definition.Name.ToUpper() == "AREA" ||
                        item2.Definition.Name.ToUpper() == "천장고" ||
                        item2.Definition.Name.ToUpper() == "천장 높이" ||
                        item2.Definition.Name.ToUpper() == "역할" ||
                        item2.Definition.Name.ToUpper() == "공간번호" ||
                        item2.Definition.Name.ToUpper() == "ROOM NUMBER" ||
                        item2.Definition.Name.ToUpper() == "" ||
                        item2.Definition.Name.ToUpper() == "" ||
                        item2.Definition.Name.ToUpper() == "" ||
                        item2.Definition.Name.ToUpper() == "" ||
                        item2.Definition.Name.ToUpper() == "")
                    {
                        // Matching upper-cases only Latin letters, but duplicates are checked on
                        // the original name, so "Level" and "LEVEL" would both appear.
                        if (fieldNames.Contains(item2.Definition.Name) == false)
                            fieldNames.Add(item2.Definition.Name);
                    }

                }
            }
            fieldNames.Sort();
            foreach (string item in fieldNames)
                this.LBFieldList.Items.Add(item);
        }

        /// <summary>
        /// Replaces the whole expression rather than appending to it. With "Area" selected, the box
        /// becomes %%pArea%%p.
        /// </summary>
        private void LBFieldList_DoubleClick(object sender, EventArgs e)
        {
            if (LBFieldList.SelectedItem == null)
                return;
            TBExpression.Text = "%%p" + LBFieldList.SelectedItem.ToString() + "%%p";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            FinalExpression = TBExpression.Text;
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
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
