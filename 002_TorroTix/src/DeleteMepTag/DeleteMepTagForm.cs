/*
 * Collects the element ids whose tags are to be removed and the diameter limits, then hands both
 * to the handler and raises its external event. The id list starts as the Revit selection at
 * construction and grows while the form is open, as the document reports added elements. Handler
 * and form hold the same list object, so later additions reach the handler too. Key filtering
 * keeps both limit boxes to plain decimal numbers.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DeleteMepTag
{
    public partial class DeleteMepTagForm : System.Windows.Forms.Form
    {
        private Autodesk.Revit.ApplicationServices.Application _application;
        private List<ElementId> _ids;
        private ExternalEvent _externalEvent;
        private ExternalEventHandler _hander;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;

        public DeleteMepTagForm(UIApplication uiApp, Autodesk.Revit.ApplicationServices.Application application, ExternalEventHandler hander, ExternalEvent externalEvent)
        {
            InitializeComponent();
            _application = application;
            _externalEvent = externalEvent;
            _hander = hander;
            UIDocument document = uiApp.ActiveUIDocument;
            // ToList copies the selection once, so selecting other elements after the form opens
            // does not change this list.
            _ids = document.Selection.GetElementIds().ToList();
            _hander.ids = _ids;

            // From here on, every document change the application reports can append to _ids.
            application.DocumentChanged += _application_DocumentChanged;
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only the first id of the event's added set is appended. An event that adds nothing, such
        /// as a pure modification or deletion, leaves the list as it is.
        /// </summary>
        private void _application_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            IEnumerator<ElementId> enumerator = e.GetAddedElementIds().GetEnumerator();
            if (!enumerator.MoveNext()) return;
            ElementId current = enumerator.Current;
            _ids.Add(current);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            _hander.ids = _ids;
            // The diameter limits in mm; an empty box leaves its limit open.
            if (textBox1.Text != "") _hander.min = Convert.ToDouble(textBox1.Text);
            if (textBox2.Text != "") _hander.max = Convert.ToDouble(textBox2.Text);
            // Raise only queues the request and Revit calls the handler's Execute later, so the
            // handler works with the ids and limits it holds at that moment.
            _externalEvent.Raise();
            this.Close();
        }
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxSetting(sender, e);
        }

        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            textBoxSetting(sender, e);
        }

        /// <summary>
        /// One key filter serves both boxes: setting Handled to true drops the key, and false lets
        /// it through.
        /// </summary>
        private void textBoxSetting(object sender, KeyPressEventArgs e)
        {
            //判断文本框是否为空
            if ((!(sender as System.Windows.Forms.TextBox).Text.Contains(".") && e.KeyChar == 46 && (sender as System.Windows.Forms.TextBox).Text != "") || e.KeyChar == 8) return;

            // 首先获取文本中存在的小数点个数
            int a = (sender as System.Windows.Forms.TextBox).Text.Split('.').Length - 1;

            bool flag1 = (e.KeyChar >= 48 && e.KeyChar <= 57 && (sender as System.Windows.Forms.TextBox).Text != "" && Convert.ToSingle((sender as System.Windows.Forms.TextBox).Text) < 100000); //判断0-9

            // Past the early return, a digit is accepted into an empty box or while the current
            // value is below 100000, and anything else is dropped. Example: "12345" takes a sixth
            // digit to become "123456", which then takes no more. Letters, a second '.' and a
            // leading '.' are always dropped.
            bool flag2 = (e.KeyChar >= 48 && e.KeyChar <= 57 && (sender as System.Windows.Forms.TextBox).Text.Length == 0);//判断0-9中文

            // 判断是否输入的是number
            if (!(e.KeyChar == 46 && a == 0 && (sender as System.Windows.Forms.TextBox).Text.Length >= 1 && (sender as System.Windows.Forms.TextBox).Text.Length < 6) && !flag1 && !flag2)
                e.Handled = true;
            else
                e.Handled = false;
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
