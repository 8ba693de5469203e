/*
 * Modal dialog that reads a distance typed by the user. The OK button or Enter parses the text,
 * converts it to Revit internal units and closes with DialogResult.OK. FormLocationClass places a
 * form at the top-left corner of the active view on screen.
 */
using Autodesk.Revit.UI;
using ValraVo;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValraVo
{
    public class FormDistance : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox textBox1;
        private Button button1;

        public FormDistance()
        {
            InitializeComponent();
            // Uses the status's indentity as the window title when it is set; otherwise the
            // designer's title stays.
            if (!string.IsNullOrEmpty(AlignClass.GetStatus().indentity))
            {
                this.Text = AlignClass.GetStatus().indentity;
            }
        }
        /// <summary>
        /// The result in Revit internal length units, stored as an absolute value.
        /// </summary>
        public double Distance { get; set; }

        //形式窗口的空件加载
        private void FormDistance_Load(object sender, EventArgs e)
        {
            this.textBox1.Focus();
        }
        //按钮的点击事件
        private void button1_Click(object sender, EventArgs e)
        {
            bool isokey = double.TryParse(textBox1.Text.Trim(), out double distance);
            if (isokey)
            {              
                // Plain numbers are read as millimetres, made positive and rounded to two
                // decimals; "1000" gives about 3.28 internal units.
                this.Distance = Math.Round((Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits(Math.Abs(distance), Autodesk.Revit.DB.UnitTypeId.Millimeters)), 2);               
                
            }
            else
            {
                try
                {
                    // Reached only when TryParse fails. The text splits at the apostrophe, and the
                    // first part plus the second part divided by 12 gives dis.
                    string[] str = textBox1.Text.Split(('\''));
                    double dis;
                    if (str.Length > 1)
                    {
                        // For "5'6", the parts are "5" and "6", so dis = 5 + 6/12 = 5.5 before
                        // scaling and conversion.
                        dis = Convert.ToDouble(str[0]) + Convert.ToDouble(str[1]) / 12;
                    }
                    else
                    {
                        dis = Convert.ToDouble(str[0]);
                    }
                    this.Distance = Math.Abs(Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits(dis * 304.80000000000001, Autodesk.Revit.DB.UnitTypeId.Millimeters));
                }
                catch (Exception)
                {
                    // On unparsable text the distance becomes zero and an error is shown. The
                    // early return skips setting DialogResult, so the dialog stays open.
                    this.Distance = Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits(0.0, Autodesk.Revit.DB.UnitTypeId.Millimeters);
                    ErrorUtils.ErrorMessage();
                    return;
                }
            }
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }
        //形式窗口中输入文字的按键判断
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits, '.', backspace (8) and carriage return (13); any other key
            // is swallowed.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != 8 && e.KeyChar != 13)
            {
                e.Handled = true;
            }
        }
        //textbox1的键位判断
        private void FormDistance_KeyDown(object sender, KeyEventArgs e)
        {
            // Hooked on both the text box and the form, so Enter submits like the button.
            if (e.KeyData == Keys.Enter)
            {
                button1.PerformClick();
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-30, 20);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(696, 23);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDistance_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // FormDistance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 74);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Font  = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, 134);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormDistance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDistance_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

            textBox1.Width = 280;
            // button1
            this.button1.AutoSize = true;
            this.button1.BackColor = System.Drawing.SystemColors.Control;
            this.button1.Font  = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.BackgroundImage = global::NorviRen.Properties.Resources.formbar;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Location = new System.Drawing.Point(11, 49);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(266, 25);
            this.button1.TabIndex = 0;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            
        }
        #endregion

    }

    public class FormLocationClass
    {
        public static void FormLocation(UIDocument uidoc, Form form)
        {
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            string docActiveViewname= doc.ActiveView.Name;

            // Pairs each open UIView with its view element and keeps the first whose name equals
            // the active view's name; First throws if none match.
            var tupleList = uidoc.GetOpenUIViews().Select(uiview => new { uiview, eleview=doc.GetElement(uiview.ViewId) });
            var where = tupleList.Where(a => a.eleview.Name.Equals(docActiveViewname));
            var select = where.Select(a => a.uiview);
            UIView uiView = select.First();

            Autodesk.Revit.DB.XYZ viewLeftTop = AlignClass.UiViewRectangleTopLeft(uiView);
            Autodesk.Revit.DB.XYZ screenViewLeftTop = uiView.ConvertFromProjectPointsToScreenPoints(viewLeftTop);
            int left = 0;
            int top = 0;
            // When no process named "Revit" is found, left and top stay 0 and the form is placed
            // at the screen's top-left.
            Process[] processesByName = Process.GetProcessesByName("Revit");
            if (processesByName.Length != 0)
            {
                left = (int)screenViewLeftTop.X;
                top = (int)screenViewLeftTop.Y;
            }
            Point screenLocationInPixels = new Point(left, top);
            form.Location = screenLocationInPixels;
        }
    }
}
