/*
 * Turns lines on one layer of an imported CAD drawing into Revit pipes, from a WinForms dialog
 * hosted in Revit. Load fills the level, piping system type and pipe type lists. Each pick button
 * hides the form and passes an index to PickInRevit, which hands CadLayerPick.PickForButton to
 * ModalLessEventWrap.ExecuteStandBy as a callback; the callback stores the chosen drawing in
 * m_dwgInst, fills the layer text boxes and shows the form again. The generate button sends
 * GenModel through the same wrapper; GenModel reads the drawing, the pipe layer name and the
 * millimetre inputs, converts them, and creates all pipes in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.DB;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Drawing.Point;
using TextBox = System.Windows.Forms.TextBox;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using CalreRen;
using CalreRen.UI;
using Application = System.Windows.Forms.Application;
using Autodesk.Revit.DB.Structure;

namespace TorroTix
{
    public class FormPipeSystem : BRIRODORBaseForm
    {
        /// <summary>
        /// Document captured at construction; GenModel opens its transaction on this document, not
        /// on the application passed to the callback.
        /// </summary>
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        /// <summary>
        /// Which pick step was requested; it is set before the form hides and read inside the
        /// deferred callback, then reset to EventImpl.DefaultIndex.
        /// </summary>
        private int m_buttonClickIndex = EventImpl.DefaultIndex;
        private XYZ m_ClickPt;
        /// <summary>
        /// Drawing chosen by pick step 1; it is passed back into every later PickForButton call and
        /// replaced by its result, and GenModel refuses to run while it is null.
        /// </summary>
        ImportInstance m_dwgInst = null;

        /// <summary>
        /// View active at construction; Load uses its generated level to preselect the level list.
        /// </summary>
        private View m_activeView;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_offSet;
        private System.Windows.Forms.TextBox textBox_AllOffset;
        private System.Windows.Forms.TextBox textBox_LinkedMaxLength;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox_Link;
        private System.Windows.Forms.Button button_ClearLayer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_SelLineTextLayer;
        private System.Windows.Forms.TextBox textBox_LineTextLayer;
        private System.Windows.Forms.Button button_SelTextLayer;
        private System.Windows.Forms.TextBox textBox_TextLayer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_SelLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_Layer;
        private System.Windows.Forms.Label label_Layer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.Button button_GenRevitModel;
        private System.Windows.Forms.TextBox textBox_ProgressInfo;
        private GroupBoxRound group_PipeDiameter;
        private System.Windows.Forms.RadioButton radioButton_RevitDiameter;
        private System.Windows.Forms.RadioButton radioButton_CadDiameter;
        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Label label10;
        private GroupBoxRound groupBox1;
        private System.Windows.Forms.Button button_Measure;
        private System.Windows.Forms.TextBox textBox_SplitLength;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_PipeAlignType;
        private System.Windows.Forms.Label label12;
        private SearchComboBox comboBox_CurveType;
        private SearchComboBox comboBox_Level;
        private SearchComboBox comboBox_AllDiameter;
        private SearchComboBox comboBox_SystemType;

        /// <summary>
        /// InitializeComponent runs first so the controls exist before any handler fires; the
        /// document and view come from the UI document active at construction.
        /// </summary>
        public FormPipeSystem(UIApplication uiapp)
        {
            InitializeComponent();
            m_doc = uiapp.ActiveUIDocument.Document;
            m_activeView = m_doc.ActiveView;
        }

        /// <summary>
        /// 选定的链接图纸（点选“导入CAD建筑图”后）。
        /// </summary>
        public ImportInstance DwgInstance
        {
            get { return m_dwgInst; }
            set { m_dwgInst = value; }
        }

        /// <summary>
        /// 管线图层。
        /// </summary>
        public string PipeLayer
        {
            // GenModel uses this text as the layer name to read from the drawing, so setting it
            // has the same effect as picking a layer.
            get { return textBox_Layer.Text; }
            set { textBox_Layer.Text = value; }
        }

        private void FormPipeSystem_Load(object sender, EventArgs e)
        {
            // Passes null instead of dereferencing when the active view has no generated level.
            CadLayerPick.Fill(comboBox_Level, CadLayerPick.Levels(m_doc), m_activeView.GenLevel == null ? null : m_activeView.GenLevel.Id);
            CadLayerPick.Fill(comboBox_SystemType, new FilteredElementCollector(m_doc).OfClass(typeof(PipingSystemType)).ToElements(), null);
            CadLayerPick.Fill(comboBox_CurveType, new FilteredElementCollector(m_doc).OfClass(typeof(PipeType)).ToElements(), null);
            // Values are millimetres; this list is not a drop-down-only list, so a typed value is
            // also accepted and parsed by GenModel.
            comboBox_AllDiameter.Items.AddRange(new object[] { "15", "20", "25", "32", "40", "50", "65", "80", "100", "125", "150" });
            comboBox_AllDiameter.Text = "100";
            // The order matters: GenModel treats index 1 as top alignment, index 2 as bottom
            // alignment, and index 0 leaves the offset unchanged.
            comboBox_PipeAlignType.Items.AddRange(new object[] { "中心对齐", "顶对齐", "底对齐" });
            comboBox_PipeAlignType.SelectedIndex = 0;
        }

        private void FormPipeSystem_Shown(object sender, EventArgs e)
        {
            textBox_ProgressInfo.Text = "请先导入CAD建筑图，再选择管线图层。";
        }

        /// <summary>
        /// 1 导入图纸；2 管线图层；3 直径文字图层；4 直径文本线图层。点选在 Revit 空闲时进行。
        /// </summary>
        private void PickInRevit(int index)
        {
            // Stored in the field before hiding, because the callback reads the field rather than
            // the parameter.
            m_buttonClickIndex = index;
            Hide();
            // Created once and reused by every pick and by generation.
            m_modelLessEvent = m_modelLessEvent ?? new ModalLessEventWrap(this);
            m_modelLessEvent.ExecuteStandBy(app =>
            {
                // The returned drawing replaces m_dwgInst, so a pick step that does not choose a
                // new drawing must hand back the one passed in.
                m_dwgInst = CadLayerPick.PickForButton(app.ActiveUIDocument, m_buttonClickIndex, m_dwgInst, textBox_ProgressInfo, Text,
                    textBox_Layer, textBox_TextLayer, textBox_LineTextLayer);
                // Clears the request and brings the hidden form back once the pick has finished.
                m_buttonClickIndex = EventImpl.DefaultIndex;
                Show();
            });
        }

        private void button_Measure_Click(object sender, EventArgs e)
        {
            PickInRevit(1);
        }

        private void button_SelPipeLayer_Click(object sender, EventArgs e)
        {
            PickInRevit(2);
        }

        private void button_SelTextLayer_Click(object sender, EventArgs e)
        {
            PickInRevit(3);
        }

        private void button_SelLineTextLayer_Click(object sender, EventArgs e)
        {
            PickInRevit(4);
        }

        private void button_ClearLayer_Click(object sender, EventArgs e)
        {
            // With the pipe layer empty, GenModel stops at validation until a layer is chosen
            // again.
            textBox_Layer.Text = "";
            textBox_TextLayer.Text = "";
            textBox_LineTextLayer.Text = "";
        }

        private void checkBox_Link_CheckedChanged(object sender, EventArgs e)
        {
            textBox_LinkedMaxLength.Enabled = checkBox_Link.Checked;
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {
            m_modelLessEvent = m_modelLessEvent ?? new ModalLessEventWrap(this);
            // The return count is discarded; the result reaches the user only through the progress
            // text that GenModel sets.
            m_modelLessEvent.ExecuteStandBy(app => GenModel());
        }

        /// <summary>
        /// 按管线图层的线在一个事务中生成喷淋、消火栓管道（直径、偏移、分段长度以毫米输入）：
        /// 长于分段长度的线分成等长的几段；顶对齐、底对齐时管中心相对偏移下移、上移半个管径。返回生成的根数。
        /// </summary>
        public int GenModel()
        {
            Level level = comboBox_Level.SelectedItem as Level;
            Element systemType = comboBox_SystemType.SelectedItem as Element;
            Element pipeType = comboBox_CurveType.SelectedItem as Element;
            double offset, diameter, splitLength;
            // The drawing, pipe layer, level, system type, pipe type, offset and diameter are
            // required; the split length is optional.
            if (m_dwgInst == null || string.IsNullOrEmpty(textBox_Layer.Text) || level == null || systemType == null || pipeType == null
                || !double.TryParse(textBox_AllOffset.Text, out offset) || !double.TryParse(comboBox_AllDiameter.Text, out diameter))
            {
                textBox_ProgressInfo.Text = "请导入图纸，选择管线图层、标高、系统和类型，并输入偏移和直径。";
                return 0;
            }
            // A blank or non-numeric split length becomes 0, which the loop below treats as no
            // splitting.
            if (!double.TryParse(textBox_SplitLength.Text, out splitLength))
            {
                splitLength = 0;
            }
            // Dividing by 304.8 turns millimetres into feet, Revit's internal length unit; for
            // example 100 mm becomes about 0.328 ft.
            diameter /= 304.8;
            splitLength /= 304.8;
            offset /= 304.8;
            // For top alignment the offset marks the pipe top, so the centre sits half a diameter
            // lower; offset 3000 mm with diameter 100 mm puts the centre at 2950 mm. Bottom
            // alignment raises it by the same amount.
            if (comboBox_PipeAlignType.SelectedIndex == 1)
            {
                offset -= diameter / 2;
            }
            else if (comboBox_PipeAlignType.SelectedIndex == 2)
            {
                offset += diameter / 2;
            }
            int count = 0;
            // Named after the form title; if an exception escapes before Commit, disposing the
            // started transaction rolls back every pipe created so far.
            using (Transaction trans = new Transaction(m_doc, Text))
            {
                trans.Start();
                // Each item is a start point and an end point, already placed using the level and
                // centre offset passed in.
                foreach (XYZ[] seg in CadLayerPick.LayerSegments(m_dwgInst, textBox_Layer.Text, level, offset))
                {
                    double length = seg[0].DistanceTo(seg[1]);
                    // Example: a 10 ft line with a 3 ft split length gives 3.33, rounded up to 4
                    // pieces of 2.5 ft. The small epsilon keeps an exact multiple, such as 9 ft
                    // with 3 ft becoming 3.0000000001, at 3 pieces instead of 4.
                    int pieces = splitLength > 0 ? (int)Math.Ceiling(length / splitLength - 1e-9) : 1;
                    // Equal step vector, so every piece has the same length and the pieces join
                    // end to end.
                    XYZ step = (seg[1] - seg[0]) / pieces;
                    for (int i = 0; i < pieces; i++)
                    {
                        // Piece i runs from start plus i steps to start plus i+1 steps, so the
                        // last piece ends at seg[1] up to rounding.
                        Pipe pipe = Pipe.Create(m_doc, systemType.Id, pipeType.Id, level.Id, seg[0] + step * i, seg[0] + step * (i + 1));
                        // The same diameter, in feet, is set on every created pipe after
                        // Pipe.Create.
                        pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(diameter);
                        count++;
                    }
                }
                trans.Commit();
            }
            textBox_ProgressInfo.Text = "已生成 " + count + " 根管道。";
            return count;
        }

        /// <summary>
        /// Builds and places every control in code and wires the handlers; button_Measure, labelled
        /// for importing the CAD drawing, triggers pick step 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new GroupBoxRound { Text = "系统和类型设置", Location = new Point(12, 12), Size = new Size(460, 60) };
            this.label10 = new System.Windows.Forms.Label { Text = "系统类型", Location = new Point(15, 28), Width = 120 };
            this.comboBox_SystemType = new SearchComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Name = "comboBox_SystemType", Location = new Point(160, 24), Width = 280 };
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] { label10, comboBox_SystemType });

            this.group_PipeDiameter = new GroupBoxRound { Text = "设置", Location = new Point(12, 80), Size = new Size(460, 370) };
            this.label_Layer = new System.Windows.Forms.Label { Text = "管线图层", Location = new Point(15, 28), Width = 130 };
            this.textBox_Layer = new TextBox { Name = "textBox_Layer", ReadOnly = true, Location = new Point(150, 24), Width = 180 };
            this.button_SelLayer = new System.Windows.Forms.Button { Text = "选择图纸图层", Location = new Point(340, 23), Width = 105 };
            this.label2 = new System.Windows.Forms.Label { Text = "管线直径文字图层", Location = new Point(15, 58), Width = 130 };
            this.textBox_TextLayer = new TextBox { Name = "textBox_TextLayer", ReadOnly = true, Location = new Point(150, 54), Width = 180 };
            this.button_SelTextLayer = new System.Windows.Forms.Button { Text = "选择图纸图层", Location = new Point(340, 53), Width = 105 };
            this.label3 = new System.Windows.Forms.Label { Text = "管线直径文本线图层", Location = new Point(15, 88), Width = 130 };
            this.textBox_LineTextLayer = new TextBox { Name = "textBox_LineTextLayer", ReadOnly = true, Location = new Point(150, 84), Width = 180 };
            this.button_SelLineTextLayer = new System.Windows.Forms.Button { Text = "选择图纸图层", Location = new Point(340, 83), Width = 105 };
            this.button_ClearLayer = new System.Windows.Forms.Button { Text = "清空选择图纸图层", Location = new Point(310, 113), Width = 135 };
            this.label1 = new System.Windows.Forms.Label { Text = "管线创建方式", Location = new Point(15, 148), Width = 130 };
            this.comboBox_CurveType = new SearchComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Name = "comboBox_CurveType", Location = new Point(150, 144), Width = 230 };
            this.label5 = new System.Windows.Forms.Label { Text = "选择标高", Location = new Point(15, 178), Width = 130 };
            this.comboBox_Level = new SearchComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Name = "comboBox_Level", Location = new Point(150, 174), Width = 130 };
            this.label_offSet = new System.Windows.Forms.Label { Text = "所有图元相对标高的偏移", Location = new Point(15, 208), Width = 150 };
            this.textBox_AllOffset = new TextBox { Name = "textBox_AllOffset", Text = "0", Location = new Point(170, 204), Width = 80 };
            this.label12 = new System.Windows.Forms.Label { Text = "对齐方式", Location = new Point(260, 208), Width = 70 };
            this.comboBox_PipeAlignType = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList, Name = "comboBox_PipeAlignType", Location = new Point(335, 204), Width = 110 };
            this.radioButton_RevitDiameter = new System.Windows.Forms.RadioButton { Text = "Revit直径值", Checked = true, Location = new Point(15, 238), Width = 110 };
            this.radioButton_CadDiameter = new System.Windows.Forms.RadioButton { Text = "CAD图直径文字", Location = new Point(130, 238), Width = 120 };
            this.label9 = new System.Windows.Forms.Label { Text = "直径(mm)", Location = new Point(260, 242), Width = 70 };
            this.comboBox_AllDiameter = new SearchComboBox { Name = "comboBox_AllDiameter", Location = new Point(335, 238), Width = 110 };
            this.label4 = new System.Windows.Forms.Label { Text = "分段长度", Location = new Point(15, 272), Width = 130 };
            this.textBox_SplitLength = new TextBox { Name = "textBox_SplitLength", Text = "0", Location = new Point(150, 268), Width = 100 };
            this.label6 = new System.Windows.Forms.Label { Text = "mm（0 为不分段）", Location = new Point(255, 272), Width = 150 };
            this.checkBox_Link = new System.Windows.Forms.CheckBox { Text = "自动构件连接", Location = new Point(15, 304), Width = 130 };
            this.label8 = new System.Windows.Forms.Label { Text = "最大连接长度", Location = new Point(150, 308), Width = 100 };
            this.textBox_LinkedMaxLength = new TextBox { Name = "textBox_LinkedMaxLength", Text = "5000", Enabled = false, Location = new Point(255, 304), Width = 100 };
            this.group_PipeDiameter.Controls.AddRange(new System.Windows.Forms.Control[] { label_Layer, textBox_Layer, button_SelLayer, label2, textBox_TextLayer, button_SelTextLayer, label3, textBox_LineTextLayer, button_SelLineTextLayer, button_ClearLayer, label1, comboBox_CurveType, label5, comboBox_Level, label_offSet, textBox_AllOffset, label12, comboBox_PipeAlignType, radioButton_RevitDiameter, radioButton_CadDiameter, label9, comboBox_AllDiameter, label4, textBox_SplitLength, label6, checkBox_Link, label8, textBox_LinkedMaxLength });

            this.button_Measure = new System.Windows.Forms.Button { Text = "导入CAD建筑图", Location = new Point(12, 460), Width = 130 };
            this.label_Info = new System.Windows.Forms.Label { Text = "进度信息", Location = new Point(12, 495), Width = 200 };
            this.textBox_ProgressInfo = new TextBox { Name = "textBox_ProgressInfo", Multiline = true, ReadOnly = true, Location = new Point(12, 515), Size = new Size(460, 60) };
            this.button_GenRevitModel = new System.Windows.Forms.Button { Text = "创建Revit模型", Location = new Point(270, 585), Width = 110 };
            this.button_Close = new System.Windows.Forms.Button { Text = "关闭", Location = new Point(390, 585), Width = 80 };
            this.Controls.AddRange(new System.Windows.Forms.Control[] { groupBox1, group_PipeDiameter, button_Measure, label_Info, textBox_ProgressInfo, button_GenRevitModel, button_Close });

            this.button_SelLayer.Click += new System.EventHandler(this.button_SelPipeLayer_Click);
            this.button_SelTextLayer.Click += new System.EventHandler(this.button_SelTextLayer_Click);
            this.button_SelLineTextLayer.Click += new System.EventHandler(this.button_SelLineTextLayer_Click);
            this.button_ClearLayer.Click += new System.EventHandler(this.button_ClearLayer_Click);
            this.checkBox_Link.CheckedChanged += new System.EventHandler(this.checkBox_Link_CheckedChanged);
            this.button_Measure.Click += new System.EventHandler(this.button_Measure_Click);
            this.button_GenRevitModel.Click += new System.EventHandler(this.button_GenRevitModel_Click);
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            this.Load += new System.EventHandler(this.FormPipeSystem_Load);
            this.Shown += new System.EventHandler(this.FormPipeSystem_Shown);
            this.ClientSize = new Size(485, 620);
            this.Name = "FormPipeSystem";
            this.Text = "喷淋与消火栓管道";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        }
    }
}
