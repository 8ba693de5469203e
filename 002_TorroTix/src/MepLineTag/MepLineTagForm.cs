/*
 * Tags elements picked in the active view. The constructor fills the tag-type combo with names and
 * keeps the matching type elements. Each create button stores a delegate in the handler's _action
 * and raises the external event, and the delegate reads the combo and radio buttons at the moment
 * Revit runs it. One button tags a single pick and the other a multi-pick, skipping elements that
 * already carry a tag of the chosen type in this view. Both close the form when done or on any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen.Common;
using LorraVia;

namespace MepLineTag
{
    public partial class MepLineTagForm : System.Windows.Forms.Form
    {
        public UIDocument uiDoc;
        public List<Element> _tagTypesEle;
        public List<Element> _mepTypesEle;
        private ExternalEvent _externalEvent;
        private ExternalEventHandler _hander;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private CalreRen.UI.SearchComboBox comboBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.Label label4;
        private CalreRen.UI.SearchComboBox comboBox2;
        private CalreRen.UI.GroupBoxRound groupBox1;
        private System.Windows.Forms.Button button2;
        private CalreRen.UI.GroupBoxRound groupBox2;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;

        public MepLineTagForm(UIDocument uidoc, List<string> tagTypes, List<Element> tagTypesEle, List<string> mepTypes, List<Element> mepTypesEle, ExternalEventHandler hander, ExternalEvent externalEvent)
        {
            InitializeComponent();
            uiDoc = uidoc;
            // Combo items are name strings, and GetTagTypeId turns the chosen one back into an id
            // through _tagTypesEle.
            comboBox1.Items.AddRange(tagTypes.ToArray());
            _tagTypesEle = tagTypesEle;
            comboBox2.Items.AddRange(mepTypes.ToArray());
            _mepTypesEle = mepTypesEle;
            _hander = hander;
            _externalEvent = externalEvent;
        }
        /// <summary>
        /// 单独创建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Picks and transactions need Revit's API context, which a click on this modeless
            // form is not in: the work is handed to the external event, and Revit runs it.
            _hander._action = app =>
            {
                try
                {
                    Reference reference = uiDoc.Selection.PickObject(ObjectType.Element, new PipeSelectFilter(), "请选择风管或管道");
                    Element element = uiDoc.Document.GetElement(reference);
                    ElementId tagTypeId = GetTagTypeId(comboBox1.SelectedItem.ToString(), _tagTypesEle);
                    // The head offset is the view's far-bound offset parameter times 0.3536, plus
                    // 10 mm (10/304.8 ft).
                    double dLenth = ParameterTool.GetParameterDouble(uiDoc.Document.ActiveView, BuiltInParameter.VIEWER_BOUND_OFFSET_FAR) * 0.3536 + 10 / 304.8;
                    // The tag goes at the middle of the location curve, because Evaluate with true
                    // takes 0.5 as a normalised parameter.
                    XYZ pt = (element.Location as LocationCurve).Curve.Evaluate(0.5, true);
                    // radioButton3 or radioButton5 gives a vertical tag, and anything else a
                    // horizontal one.
                    TagOrientation rotationType = radioButton3.Checked || radioButton5.Checked ? TagOrientation.Vertical : TagOrientation.Horizontal;
                    Transaction tr1 = new Transaction(uiDoc.Document, "创建管道标记");
                    tr1.Start();
                    IndependentTag tag = IndependentTag.Create(uiDoc.Document, tagTypeId, uiDoc.Document.ActiveView.Id, reference, false, rotationType, pt);
                    // The head is moved by dLenth straight down when radioButton3 is checked
                    // (angle 3π/2) and straight up otherwise (π/2). Example: with dLenth 1 ft, a
                    // head at Y 10 moves to Y 9 or Y 11.
                    double angle = radioButton3.Checked ? Math.PI * 3 / 2 : Math.PI / 2;
                    tag.TagHeadPosition = new XYZ(tag.TagHeadPosition.X + Math.Cos(angle) * dLenth, tag.TagHeadPosition.Y + Math.Sin(angle) * dLenth, tag.TagHeadPosition.Z);
                    tr1.Commit();
                    // The form closes after one tag. The catch closes it too, so cancelling the
                    // pick or any failure ends the session without a message.
                    this.Close();
                }
                catch (Exception) { this.Close(); }
            };
            _externalEvent.Raise();
        }
        /// <summary>
        /// 批量创建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Picks and transactions need Revit's API context, which a click on this modeless
            // form is not in: the work is handed to the external event, and Revit runs it.
            _hander._action = app =>
            {
                try
                {
                    // The chosen name is mapped back to its type element before the pick, and a
                    // name with no match gives a null id.
                    ElementId tagTypeId = GetTagTypeId(comboBox1.SelectedItem.ToString(), _tagTypesEle);
                    IList<Reference> references = uiDoc.Selection.PickObjects(ObjectType.Element, new PipeSelectFilter(), "请选择风管或管道");
                    // Only tags in the active view are considered when looking for existing tags.
                    FilteredElementCollector collector = new FilteredElementCollector(uiDoc.Document, uiDoc.Document.ActiveView.Id);
                    collector.OfClass(typeof(IndependentTag));
                    collector.WhereElementIsNotElementType();
                    Transaction tr1 = new Transaction(uiDoc.Document, "创建管道标记");
                    tr1.Start();
                    // One transaction covers all new tags, so they are committed together.
                    double dLenth = ParameterTool.GetParameterDouble(uiDoc.Document.ActiveView, BuiltInParameter.VIEWER_BOUND_OFFSET_FAR) * 0.3536 + 10 / 304.8;
                    foreach (Reference reference in references)
                    {
                        bool flag = false;
                        foreach (IndependentTag item in collector)
                        {
                            // A pick is skipped only when some tag in the view references it and
                            // has the chosen type. A tag of another type does not prevent a second
                            // tag.
                            if (item.GetTaggedLocalElementIds().Contains(reference.ElementId) && item.GetTypeId() == tagTypeId)
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (flag) continue;
                        Element element = uiDoc.Document.GetElement(reference);
                        XYZ pt = (element.Location as LocationCurve).Curve.Evaluate(0.5, true);
                        TagOrientation rotationType = radioButton3.Checked || radioButton5.Checked ? TagOrientation.Vertical : TagOrientation.Horizontal;
                        IndependentTag tag = IndependentTag.Create(uiDoc.Document, tagTypeId, uiDoc.Document.ActiveView.Id, reference, false, rotationType, pt);
                        double angle = radioButton3.Checked ? Math.PI * 3 / 2 : Math.PI / 2;
                        tag.TagHeadPosition = new XYZ(tag.TagHeadPosition.X + Math.Cos(angle) * dLenth, tag.TagHeadPosition.Y + Math.Sin(angle) * dLenth, tag.TagHeadPosition.Z);
                    }
                    tr1.Commit();
                    this.Close();
                }
                catch (Exception) { this.Close(); }
            };
            _externalEvent.Raise();
        }
        /// <summary>
        /// 获取族类型id
        /// </summary>
        /// <param name="str"></param>
        /// <param name="eles"></param>
        /// <returns></returns>
        private ElementId GetTagTypeId(string str, List<Element> eles)
        {
            // Searches the kept elements linearly by type name. The first match wins, and null
            // means no element has that name.
            foreach (var item in eles)
            {
                if (str == ParameterTool.GetParameterValueString(item, BuiltInParameter.SYMBOL_NAME_PARAM)) return item.Id;
            }
            return null;
        }
        /// <summary>
        /// 单独创建管道标记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps exactly one create button usable: the single button when radioButton1 is
            // checked, the batch button otherwise.
            bool enabled = radioButton1.Checked;
            button1.Enabled = enabled;
            button2.Enabled = !enabled;
        }
        private void MepLineTagForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Moves the form to the top-left corner of the active view's window. Any failure,
                // such as no open view, leaves the default position.
                this.StartPosition = FormStartPosition.Manual;
                System.Drawing.Point point = MyMethods.GetLeftZoomCorner(uiDoc);
                this.Left = point.X;
                this.Top = point.Y;
            }
            catch { }

        }

        private void MepLineTagForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs on every close, including those made by the event delegates.
            new FileTool().WriteFile(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The external event is disposed whatever the disposing flag, and the handler and
            // event references are dropped.
            _externalEvent.Dispose();
            _hander = null;
            _externalEvent = null;
            base.Dispose(disposing);
        }
    }
}
