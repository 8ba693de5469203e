using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CropByLine
{
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts as null and must be assigned before any code reads it.
        /// </summary>
        public IList<Element> allLevelElems;
        /// <summary>
        /// Defaults to false, and nothing in this class sets it.
        /// </summary>
        public bool sure;

        private IContainer components;
        private Button button_OK;
        private Button button2;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Public, so code outside the form can read or set these controls directly.
        /// </summary>
        public CalreRen.UI.SearchComboBox comboBox2;
        public CalreRen.UI.SearchComboBox comboBox1;
        public TextBox textBox2;
        public TextBox textBox1;
        public CheckBox checkBox1;
        public CheckBox checkBox2;
        public CheckBox checkBox3;
        private Label label5;
        private Label label6;
        public RadioButton radioButton1;
        public RadioButton radioButton2;
        private Label label8;
        private Label label7;
        public CheckBox checkBoxFoundation;
    }
}
