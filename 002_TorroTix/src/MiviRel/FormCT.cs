using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using CalreRen;
using CalreRen.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiviRel
{
    public partial class FormCT : System.Windows.Forms.Form
    {
        /// <summary>
        /// ctSizeList and newCTSizeList are separate properties, so code that reads the size table
        /// must pick the list it means.
        /// </summary>
        internal List<CTSize> ctSizeList { get; set; }
        internal List<CTSize> newCTSizeList { get; set; }
        internal List<Level> levelList { get; set; }
        internal List<Reference> refList { get; set; }
        internal bool isLink { get; set; }
        /// <summary>
        /// sizeV and sizeH are whole numbers, so a fractional value from the form has to be rounded
        /// or rejected before it is stored here.
        /// </summary>
        internal int sizeV { get; set; }
        internal int sizeH { get; set; }
        /// <summary>
        /// The int type does not rule out zero or negative values for casingDN.
        /// </summary>
        internal int casingDN { get; set; }
        UIApplication uiapp;
        FormResultTip tip;

        private IContainer components;
        /// <summary>
        /// These controls are public, so other classes can read the chosen options straight from
        /// the form.
        /// </summary>
        public RadioButton radioButton_NowModel;
        public RadioButton radioButton_LinkModle;
        private GroupBoxRound groupBox2;
        private GroupBoxRound groupBox3;
        public System.Windows.Forms.ComboBox comboBox_Level;
        public RadioButton radioButton_Selcetlevel;
        public RadioButton NowLevel;
        public RadioButton checkZero;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBox_Save;
        private DataGridView dataGridView_Size;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button button_Delete;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_H;
        private System.Windows.Forms.TextBox textBox_V;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Number;
        /// <summary>
        /// The size grid uses text columns, so every cell value comes back as text and needs
        /// parsing before use.
        /// </summary>
        private DataGridViewTextBoxColumn DN;
        private DataGridViewTextBoxColumn Out;
        private DataGridViewTextBoxColumn inner;
        private DataGridViewTextBoxColumn L;
        private DataGridViewTextBoxColumn Column_Lv;
        private System.Windows.Forms.ComboBox comboBox_DN;
    }
}
