/*
 * Labels pipe diameters in the active view. The constructor lists the document's TextNoteType
 * names. OK resolves the chosen name back to a TextNoteType and runs CreatePipeText through
 * ModalLessEventWrap. CreatePipeText places one "DN" note per pipe at its midpoint in a single
 * transaction and reports the count, which the handler writes to label_Result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using View = Autodesk.Revit.DB.View;

namespace TorroTix
{
    /// <summary>
    /// 管道水管文字（非模态）：在当前视图中为每根管道标注管径（DN 毫米），文字放在管道中点，用所选的文字类型。
    /// </summary>
    public class FormText : System.Windows.Forms.Form
    {
        private UIApplication m_uiapp;
        private Document m_doc;

        private ComboBox comboBox_TextType;
        private Button button_OK;
        private Button button_Close;
        private Label label_Result;

        public FormText(UIApplication uiapp)
        {
            InitializeComponent();
            m_uiapp = uiapp;
            m_doc = uiapp.ActiveUIDocument.Document;
            // Only names go into the box; button_OK_Click looks the type up again by name.
            foreach (Element type in new FilteredElementCollector(m_doc).OfClass(typeof(TextNoteType)))
            {
                comboBox_TextType.Items.Add(type.Name);
            }
            if (comboBox_TextType.Items.Count > 0)
            {
                comboBox_TextType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 为当前视图中的管道标注管径（一个事务），返回文字个数。
        /// </summary>
        public int CreatePipeText(TextNoteType textType)
        {
            View view = m_doc.ActiveView;
            // The view-scoped collector limits this to pipes in the active view.
            List<Pipe> pipes = new FilteredElementCollector(m_doc, view.Id).OfClass(typeof(Pipe)).Cast<Pipe>().ToList();
            using (Transaction trans = new Transaction(m_doc, "管道水管文字"))
            {
                trans.Start();
                foreach (Pipe pipe in pipes)
                {
                    // The cast requires each pipe to have a curve location.
                    Curve curve = ((LocationCurve)pipe.Location).Curve;
                    // Diameter is in feet; times 304.8 gives millimetres, e.g. 0.328084 ft gives
                    // 100.0 and the text "DN100". Math.Round rounds halves to even, so 12.5 gives
                    // 12.
                    string text = "DN" + Math.Round(pipe.Diameter * 304.8);
                    // Evaluate with normalized parameter 0.5 gives the midpoint of the pipe's
                    // curve.
                    TextNote.Create(m_doc, view.Id, curve.Evaluate(0.5, true), text, new TextNoteOptions(textType.Id));
                }
                trans.Commit();
            }
            // One note per pipe, so the pipe count is the number of notes created.
            return pipes.Count;
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            TextNoteType textType = new FilteredElementCollector(m_doc).OfClass(typeof(TextNoteType)).Cast<TextNoteType>()
                .FirstOrDefault(t => t.Name == (string)comboBox_TextType.SelectedItem);
            if (textType == null)
            {
                MessageBox.Show("请选择文字类型。", Text);
                return;
            }
            new ModalLessEventWrap(this).ExecuteStandBy(delegate (UIApplication app)
            {
                // The result label is updated with the count inside the wrapped delegate, after
                // the transaction commits.
                label_Result.Text = "已标注 " + CreatePipeText(textType) + " 根管道";
            });
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            comboBox_TextType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Width = 200 };
            button_OK = new Button { Text = "标注", Location = new Point(130, 50) };
            button_Close = new Button { Text = "关闭", Location = new Point(215, 50) };
            label_Result = new Label { Location = new Point(12, 85), Width = 280 };
            button_OK.Click += button_OK_Click;
            button_Close.Click += button_Close_Click;
            Controls.Add(new Label { Text = "文字类型", Location = new Point(12, 15), Width = 75 });
            Controls.AddRange(new System.Windows.Forms.Control[] { comboBox_TextType, button_OK, button_Close, label_Result });
            ClientSize = new Size(305, 110);
            Name = "管道水管文字";
            Text = "管道水管文字";
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
