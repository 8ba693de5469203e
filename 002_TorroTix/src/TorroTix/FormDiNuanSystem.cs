/*
 * Turns the lines on one layer of a linked drawing into Revit pipes of a chosen piping system,
 * pipe type, level, offset and diameter. The pick buttons hide the form and queue a pick on a
 * modeless event wrapper, passing a stored index. The callback replaces the drawing with the
 * returned one, resets the index and shows the form again. The generate button also runs GenModel
 * through that wrapper. GenModel validates every input, converts millimetres to feet and creates
 * each pipe inside a single transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessageBox = System.Windows.Forms.MessageBox;
using TextBox = System.Windows.Forms.TextBox;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

using CalreRen;

namespace TorroTix
{
    public partial class FormDiNuanSystem : CalreRen.BRIRODORBaseForm
    {
        private Document m_doc;
        /// <summary>
        /// Created lazily by PickInRevit or button_GenRevitModel_Click and reused afterwards.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;
        /// <summary>
        /// Bridges the clicked button to the deferred callback; EventImpl.DefaultIndex marks that
        /// no pick is waiting.
        /// </summary>
        private int m_buttonClickIndex;
        private XYZ m_ClickPt;
        /// <summary>
        /// Stays null until a pick returns a drawing; GenModel returns 0 while it is null.
        /// </summary>
        private ImportInstance m_dwgInst;
        private View m_activeView;

        public FormDiNuanSystem(UIApplication uiapp)
        {
            InitializeComponent();
            m_doc = uiapp.ActiveUIDocument.Document;
            m_activeView = m_doc.ActiveView;
            m_buttonClickIndex = EventImpl.DefaultIndex;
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
            get { return textBox_Layer.Text; }
            set { textBox_Layer.Text = value; }
        }

        private void FormPipeSystem_Load(object sender, EventArgs e)
        {
            // Selects the active view's associated level when there is one, otherwise passes null
            // as the selection.
            CadLayerPick.Fill(comboBox_Level, CadLayerPick.Levels(m_doc), m_activeView.GenLevel == null ? null : m_activeView.GenLevel.Id);
            // Unlike the conduit form, the two boxes hold different element classes: piping system
            // types here and pipe types below, and both ids go to Pipe.Create.
            CadLayerPick.Fill(comboBox_SystemType, new FilteredElementCollector(m_doc).OfClass(typeof(PipingSystemType)).ToElements(), null);
            CadLayerPick.Fill(comboBox_CurveType, new FilteredElementCollector(m_doc).OfClass(typeof(PipeType)).ToElements(), null);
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
            m_buttonClickIndex = index;
            // Hidden while the user picks in the Revit view; the queued callback calls Show when
            // the pick finishes.
            Hide();
            m_modelLessEvent = m_modelLessEvent ?? new ModalLessEventWrap(this);
            m_modelLessEvent.ExecuteStandBy(app =>
            {
                // The previous drawing goes in and the result replaces it, so layer picks refer to
                // the drawing picked earlier.
                m_dwgInst = CadLayerPick.PickForButton(app.ActiveUIDocument, m_buttonClickIndex, m_dwgInst, textBox_ProgressInfo, Text,
                    textBox_Layer, textBox_TextLayer, textBox_LineTextLayer);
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
            textBox_Layer.Text = "";
            textBox_TextLayer.Text = "";
            textBox_LineTextLayer.Text = "";
        }

        private void checkBox_Link_CheckedChanged(object sender, EventArgs e)
        {
            // The maximum link length is editable only while automatic linking is on.
            textBox_LinkedMaxLength.Enabled = checkBox_Link.Checked;
        }

        private void checkBox_AutoFillet_CheckedChanged(object sender, EventArgs e)
        {
            // The fillet radius is editable only while arc filleting is checked.
            textBox_Filletradius.Enabled = checkBox_AutoFillet.Checked;
        }

        private void comboBox_SystemType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Element systemType = comboBox_SystemType.SelectedItem as Element;
            // For a system type named X the label reads 进度信息（X）; with no selection it falls back
            // to the plain caption.
            label_Info.Text = systemType == null ? "进度信息" : "进度信息（" + systemType.Name + "）";
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {
            m_modelLessEvent = m_modelLessEvent ?? new ModalLessEventWrap(this);
            // The returned count is discarded; the progress box shows the result instead.
            m_modelLessEvent.ExecuteStandBy(app => GenModel());
        }

        /// <summary>
        /// 按管线图层的线在一个事务中生成管线（直径、偏移以毫米输入），返回生成的个数。
        /// </summary>
        public int GenModel()
        {
            Level level = comboBox_Level.SelectedItem as Level;
            Element systemType = comboBox_SystemType.SelectedItem as Element;
            Element curveType = comboBox_CurveType.SelectedItem as Element;
            double offset, diameter;
            // Any missing drawing, layer, level, pipe type or system type, or an offset or
            // diameter that fails to parse, ends with a prompt and zero pipes.
            if (m_dwgInst == null || string.IsNullOrEmpty(textBox_Layer.Text) || level == null || curveType == null || systemType == null
                || !double.TryParse(textBox_AllOffset.Text, out offset) || !double.TryParse(textBox_AllDiameter.Text, out diameter))
            {
                textBox_ProgressInfo.Text = "请导入图纸，选择管线图层、标高和类型，并输入偏移和直径。";
                return 0;
            }
            // Millimetres to Revit feet: a 20 mm diameter becomes 20 / 304.8 ≈ 0.0656 ft.
            diameter /= 304.8;
            // Offset gets the same conversion, for example 0 stays 0 and 300 becomes about 0.984
            // ft.
            List<XYZ[]> segments = CadLayerPick.LayerSegments(m_dwgInst, textBox_Layer.Text, level, offset / 304.8);
            // A single transaction named after the form caption wraps every pipe, so one undo
            // reverts the whole run.
            using (Transaction trans = new Transaction(m_doc, Text))
            {
                trans.Start();
                foreach (XYZ[] seg in segments)
                {
                    Pipe pipe = Pipe.Create(m_doc, systemType.Id, curveType.Id, level.Id, seg[0], seg[1]);
                    // The diameter parameter is set after creation, so every pipe in the run gets
                    // the same typed diameter.
                    pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(diameter);
                }
                trans.Commit();
            }
            textBox_ProgressInfo.Text = "已生成 " + segments.Count + " 根管线。";
            return segments.Count;
        }
    }
}
