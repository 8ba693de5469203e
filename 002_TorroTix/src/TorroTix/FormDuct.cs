/*
 * Collects layer names from a linked drawing into three lists by picking lines in Revit, then
 * builds ducts from pairs of parallel lines on the side-line layers. The drawing is either chosen
 * on load, when the document holds exactly one, or picked from a level line. Layer picks show a
 * message instead while no drawing is set. Picks run through a modeless event wrapper that is
 * created on first use and disposed when the form closes. Generating first asks FormDuctCreate for
 * system, duct type and level, then GenModel pairs lines inside one transaction and returns the
 * duct count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using View = Autodesk.Revit.DB.View;

using CalreRen;

namespace TorroTix
{
    public partial class FormDuct : CalreRen.BRIRODORBaseForm
    {
        protected Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        /// <summary>
        /// Tells the deferred callback whether to pick the drawing (0) or a layer (1); it is reset
        /// to EventImpl.DefaultIndex afterwards.
        /// </summary>
        private int m_buttonClickIndex;

        private ImportInstance m_dwgInst;

        public bool ShowExportPlanMessage;
        public bool ExportPlan;

        public FormDuct()
        {
            InitializeComponent();
            m_buttonClickIndex = EventImpl.DefaultIndex;
        }

        /// <summary>
        /// 选定的链接图纸（点选图纸上的标高线后）。
        /// </summary>
        public ImportInstance DwgInstance
        {
            get { return m_dwgInst; }
            set { m_dwgInst = value; }
        }

        /// <summary>
        /// 风管侧边线（平面框线）的图层。
        /// </summary>
        public ListBox.ObjectCollection SideLayers
        {
            get { return listBox_SideLayer.Items; }
        }

        /// <summary>
        /// 重新读取文档中的链接图纸：只有一张时直接选用。
        /// </summary>
        public void RefreshLB()
        {
            List<ImportInstance> dwgs = new FilteredElementCollector(m_doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().ToList();
            // A drawing already chosen is kept, and with zero or several drawings in the document
            // nothing is chosen automatically.
            if (m_dwgInst == null && dwgs.Count == 1)
            {
                m_dwgInst = dwgs[0];
            }
        }

        private void FormDuct_Load(object sender, EventArgs e)
        {
            RefreshLB();
        }

        private void FormDuct_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_modelLessEvent != null)
            {
                m_modelLessEvent.Dispose();
                // Clearing the field stops the ?? in PickInRevit from handing back the disposed
                // wrapper.
                m_modelLessEvent = null;
            }
        }

        /// <summary>
        /// 按钮所对应的图层列表。
        /// </summary>
        private ListBox LayerList(object button)
        {
            // Any sender other than the side or text buttons falls through to the line-text list.
            if (button == button_SideLayer_Add || button == button_SideLayer_Del)
            {
                return listBox_SideLayer;
            }
            if (button == button_TextLayer_Add || button == button_TextLayer_Del)
            {
                return listBox_TextLayer;
            }
            return listBox_LineTextLayer;
        }

        /// <summary>
        /// 在 Revit 空闲时点选：0 图纸上的标高线（选定图纸）；1 图层上的线（加入图层列表）。
        /// </summary>
        private void PickInRevit(int index, ListBox list)
        {
            m_buttonClickIndex = index;
            m_modelLessEvent = m_modelLessEvent ?? new ModalLessEventWrap(this);
            m_modelLessEvent.ExecuteStandBy(app =>
            {
                try
                {
                    UIDocument uidoc = app.ActiveUIDocument;
                    // Index 0 replaces the drawing; any other index needs a drawing before a layer
                    // can be added.
                    if (m_buttonClickIndex == 0)
                    {
                        m_dwgInst = CadLayerPick.PickDwg(uidoc);
                    }
                    else if (m_dwgInst == null)
                    {
                        MessageBox.Show("请先选CAD建筑图标高线！", Text);
                    }
                    else
                    {
                        string layer = CadLayerPick.PickLayer(uidoc, m_dwgInst);
                        // Each list keeps layer names unique, so picking an already listed layer
                        // changes nothing.
                        if (!list.Items.Contains(layer))
                        {
                            list.Items.Add(layer);
                        }
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }
                // Reached after a pick, after the missing-drawing message, or after the user
                // cancels the selection, which Revit reports as OperationCanceledException and the
                // catch swallows.
                m_buttonClickIndex = EventImpl.DefaultIndex;
            });
        }

        private void button_Measure_Click(object sender, EventArgs e)
        {
            // The list can be null because index 0 never touches it.
            PickInRevit(0, null);
        }

        private void button_Layer_Add_Click(object sender, EventArgs e)
        {
            PickInRevit(1, LayerList(sender));
        }

        private void button_Layer_Del_Click(object sender, EventArgs e)
        {
            ListBox list = LayerList(sender);
            // With no row selected, SelectedIndex is -1 and nothing is removed.
            if (list.SelectedIndex >= 0)
            {
                list.Items.RemoveAt(list.SelectedIndex);
            }
        }

        private void button_ClearLayers_Click(object sender, EventArgs e)
        {
            listBox_SideLayer.Items.Clear();
            listBox_TextLayer.Items.Clear();
            listBox_LineTextLayer.Items.Clear();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {
            // 生成前由 FormDuctCreate 选定系统、风管类型和标高（其结果 DuctInputParas）。
            DuctInputParas paras;
            using (FormDuctCreate frmCreate = new FormDuctCreate { ActiveDoc = m_doc })
            {
                // Cancelling the dialog returns before any duct is generated.
                if (frmCreate.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                paras = frmCreate.CreateDuctPara;
            }
            int count = GenModel(paras);
            MessageBox.Show("已生成 " + count + " 段风管。", Text);
        }

        /// <summary>
        /// 平面框线图层上两两平行、相距不超过分管段最大距离的线是一根风管的两侧：
        /// 沿两线重叠部分的中线、在所选标高之上所选偏移（默认偏移或整体偏移）处，以两线间距为宽、所选默认高度为高
        /// 生成风管（一个事务），返回生成的段数。没有 paras 时在当前视图的标高上、不设高度。
        /// </summary>
        public int GenModel(DuctInputParas paras = null)
        {
            double maxDistance;
            // Without a drawing, at least one side layer and a numeric maximum distance, nothing
            // is created and 0 is returned silently.
            if (m_dwgInst == null || listBox_SideLayer.Items.Count == 0 || !double.TryParse(textBox_FenGuanMaxLength.Text, out maxDistance))
            {
                return 0;
            }
            // Millimetres to feet: the default 5000 becomes about 16.4 ft, the widest gap accepted
            // between two side lines.
            maxDistance /= 304.8;
            View view = m_doc.ActiveView;
            // Without parameters, the view's level is used, or else the lowest level by elevation.
            Level level = paras != null ? paras.Level : view.GenLevel ?? new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).First();
            ElementId ductTypeId = paras != null ? paras.DuctType.Id : new FilteredElementCollector(m_doc).OfClass(typeof(DuctType)).FirstElementId();
            ElementId systemTypeId = paras != null ? paras.SystemType.Id : new FilteredElementCollector(m_doc).OfClass(typeof(MechanicalSystemType)).FirstElementId();
            // Absolute height of every duct: level elevation plus the chosen offset in feet, or
            // the bare elevation when no parameters are given.
            double z = level.Elevation + (paras == null ? 0 : (paras.DuctAlignmentDefault ? paras.OffsetDefault : paras.AllOffset) / 304.8);
            LinkedDwgHelper helper = new LinkedDwgHelper(m_dwgInst);
            List<Line> lines = new List<Line>();
            foreach (string layer in listBox_SideLayer.Items)
            {
                // Only straight lines are gathered from every listed layer; other curve kinds are
                // skipped.
                lines.AddRange(helper.GetLayerCurves(layer).OfType<Line>());
            }
            int count = 0;
            // Marks lines already used in a pair, so each line becomes a side of at most one duct.
            bool[] used = new bool[lines.Count];
            using (Transaction trans = new Transaction(m_doc, Text))
            {
                trans.Start();
                for (int i = 0; i < lines.Count; i++)
                {
                    if (used[i])
                    {
                        continue;
                    }
                    XYZ a = lines[i].GetEndPoint(0);
                    XYZ u = lines[i].Direction;
                    double length = lines[i].Length;
                    int best = -1;
                    // The search starts at the distance limit and narrows to each accepted
                    // candidate, so the nearest parallel line wins; because of <=, a tie goes to
                    // the later line.
                    double bestWidth = maxDistance;
                    XYZ bestV = null;
                    double from = 0, to = 0;
                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        // A zero cross product admits both same-direction and opposite-direction
                        // lines; the min/max below makes the overlap independent of direction.
                        if (used[j] || !lines[j].Direction.CrossProduct(u).IsZeroLength())
                        {
                            continue;
                        }
                        XYZ b0 = lines[j].GetEndPoint(0), b1 = lines[j].GetEndPoint(1);
                        // Perpendicular offset from line i to line j: the part of b0 - a left
                        // after removing its component along u.
                        XYZ v = (b0 - a) - u * (b0 - a).DotProduct(u);
                        double t0 = Math.Max(0, Math.Min((b0 - a).DotProduct(u), (b1 - a).DotProduct(u)));
                        // Overlap of j's projection with i's range [0, length]. For example, i
                        // runs (0,0)-(10,0) and j runs (2,1)-(12,1): the projections are 2 and 12,
                        // giving t0 = 2, t1 = 10, width 1.
                        double t1 = Math.Min(length, Math.Max((b0 - a).DotProduct(u), (b1 - a).DotProduct(u)));
                        double width = v.GetLength();
                        // Rejects collinear lines (no gap), lines farther apart than the current
                        // best, and lines that merely touch or do not overlap.
                        if (width > 1e-6 && width <= bestWidth && t1 - t0 > 1e-6)
                        {
                            best = j;
                            bestWidth = width;
                            bestV = v;
                            from = t0;
                            to = t1;
                        }
                    }
                    if (best < 0)
                    {
                        continue;
                    }
                    used[i] = used[best] = true;
                    // Halfway between the two sides. In the example, mid is (0,0.5), so the duct
                    // runs (2,0.5)-(10,0.5).
                    XYZ mid = a + bestV / 2;
                    XYZ p0 = mid + u * from, p1 = mid + u * to;
                    Duct duct = Duct.Create(m_doc, systemTypeId, ductTypeId, level.Id,
                        new XYZ(p0.X, p0.Y, z), new XYZ(p1.X, p1.Y, z));
                    // The gap between the paired lines, already in feet, becomes the duct width.
                    duct.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).Set(bestWidth);
                    if (paras != null)
                    {
                        // The default height is entered in millimetres and converted to feet;
                        // without parameters the type's height is left unchanged.
                        duct.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM).Set(paras.DefaultHeight / 304.8);
                    }
                    count++;
                }
                trans.Commit();
            }
            return count;
        }
    }
}
