/*
 * Modal dialog for the trim command. It lists the levels in allLevelElems as bottom and top
 * choices, takes bottom and top offsets in millimetres, and offers wall, floor, beam and
 * foundation checkboxes. OK copies the four checkbox states onto the CmdCropElem passed to the
 * constructor, sets sure, and closes with DialogResult.OK. The level and offset choices stay on
 * the public members for the caller to read.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CropByLine
{
    public class Form1 : System.Windows.Forms.Form
    {
        public IList<Element> allLevelElems;
        public bool sure;

        private IContainer components;
        private Button button_OK;
        private Button button2;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private Label label3;
        private Label label4;
        private Label label2;
        private Label label1;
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

        private CmdCropElem cmd;

        /// <summary>
        /// 底部标高（comboBox1）、顶部标高（comboBox2）
        /// </summary>
        public ComboBox cbxDiBase => comboBox1;
        public ComboBox cbxGaoBase => comboBox2;

        /// <summary>
        /// 底部偏移（textBox1）、顶部偏移（textBox2），输入毫米，取值为英尺
        /// </summary>
        public MillimeterInput iudDi => new MillimeterInput(textBox1);
        public MillimeterInput iudGao => new MillimeterInput(textBox2);

        public class MillimeterInput
        {
            private readonly TextBox box;
            public MillimeterInput(TextBox box) { this.box = box; }
            /// <summary>
            /// A new wrapper is made on each access and parses the text at that moment: 1524 gives
            /// 5 ft (1524 / 304.8), and text that is not a number gives 0.
            /// </summary>
            public double Value => double.TryParse(box.Text, out double mm) ? mm / 304.8 : 0;
        }

        public Form1(CmdCropElem cmd)
        {
            this.cmd = cmd;
            InitializeComponent();
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // allLevelElems must be set before the form is shown; if it is left null, both level
            // lists stay empty.
            if (allLevelElems == null) return;
            string[] names = allLevelElems.Select(l => l.Name).ToArray();
            comboBox1.Items.AddRange(names);
            comboBox2.Items.AddRange(names);
            if (names.Length > 0)
            {
                // Defaults to the first level for the bottom and the last level for the top, in
                // the order allLevelElems gives them.
                comboBox1.SelectedIndex = 0;
                comboBox2.SelectedIndex = names.Length - 1;
            }
        }

        private void button_OK_Click(object sender, System.EventArgs e)
        {
            cmd.selWall = checkBox1.Checked;
            cmd.selFloor = checkBox2.Checked;
            cmd.selBeam = checkBox3.Checked;
            cmd.selFoundation = checkBoxFoundation.Checked;
            sure = true;
            // Setting DialogResult closes the modal form and makes ShowDialog return this value.
            DialogResult = DialogResult.OK;
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.button_OK = new Button();
            this.button2 = new Button();
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.comboBox1 = new CalreRen.UI.SearchComboBox();
            this.comboBox2 = new CalreRen.UI.SearchComboBox();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.checkBoxFoundation = new CheckBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labels, level combos and offsets
            // 
            this.label1.Text = "底部标高";
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.AutoSize = true;
            this.comboBox1.Location = new System.Drawing.Point(90, 20);
            this.comboBox1.Size = new System.Drawing.Size(150, 20);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.label2.Text = "偏移(mm)";
            this.label2.Location = new System.Drawing.Point(12, 54);
            this.label2.AutoSize = true;
            this.textBox1.Location = new System.Drawing.Point(90, 50);
            this.textBox1.Size = new System.Drawing.Size(150, 20);
            this.textBox1.Text = "0";
            this.label3.Text = "顶部标高";
            this.label3.Location = new System.Drawing.Point(12, 84);
            this.label3.AutoSize = true;
            this.comboBox2.Location = new System.Drawing.Point(90, 80);
            this.comboBox2.Size = new System.Drawing.Size(150, 20);
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.label4.Text = "偏移(mm)";
            this.label4.Location = new System.Drawing.Point(12, 114);
            this.label4.AutoSize = true;
            this.textBox2.Location = new System.Drawing.Point(90, 110);
            this.textBox2.Size = new System.Drawing.Size(150, 20);
            this.textBox2.Text = "0";
            // 
            // groupBox1: categories to trim
            // 
            this.groupBox1.Text = "裁剪对象";
            this.groupBox1.Location = new System.Drawing.Point(12, 140);
            this.groupBox1.Size = new System.Drawing.Size(228, 76);
            this.checkBox1.Text = "墙";
            this.checkBox1.Location = new System.Drawing.Point(10, 20);
            this.checkBox1.AutoSize = true;
            this.checkBox2.Text = "板";
            this.checkBox2.Location = new System.Drawing.Point(110, 20);
            this.checkBox2.AutoSize = true;
            this.checkBox3.Text = "梁";
            this.checkBox3.Location = new System.Drawing.Point(10, 46);
            this.checkBox3.AutoSize = true;
            this.checkBoxFoundation.Text = "基础";
            this.checkBoxFoundation.Location = new System.Drawing.Point(110, 46);
            this.checkBoxFoundation.AutoSize = true;
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.checkBoxFoundation);
            // 
            // button_OK, button2
            // 
            this.button_OK.Text = "确定";
            this.button_OK.Location = new System.Drawing.Point(84, 226);
            this.button_OK.Size = new System.Drawing.Size(75, 25);
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            this.button2.Text = "取消";
            this.button2.Location = new System.Drawing.Point(165, 226);
            this.button2.Size = new System.Drawing.Size(75, 25);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1 (label5-8 and radioButton1-2: nothing uses them)
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(252, 263);
            this.Controls.AddRange(new Control[] { this.label1, this.comboBox1, this.label2, this.textBox1, this.label3, this.comboBox2, this.label4, this.textBox2, this.groupBox1, this.button_OK, this.button2 });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "按线裁剪";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
