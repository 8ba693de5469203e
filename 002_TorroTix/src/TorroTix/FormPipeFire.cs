/*
 * Drives generation of pipe hanger families in Revit from a linked CAD drawing and shows a
 * design-load table. Each picker button stores a code in m_buttonClickIndex and runs a
 * VerifyModelLessEvent built on this form through the wrapper; ModelParas pairs that code with the
 * matching layer text. SelectLayer picks the drawing instance, collects its layer names, counts
 * start points and calls DrawImpotInstance(true). GenPipeFireModel reuses that instance and the
 * text fields to place hangers, then calls DrawImpotInstance(false). ActiveDoc and
 * ModalLessEventWrap must be set before the buttons are used, and the grid is rebuilt whenever a
 * hazard grade radio button changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using BRIRODORRevitDAC;

namespace TorroTix
{
    public partial class FormPipeFire : CalreRen.BRIRODORBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        public FormPipeFire()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set through ActiveDoc. CheckSel and GenPipeFireModel read the active view from it, and
        /// button_OK_Click looks up family symbols in it.
        /// </summary>
        private Document m_doc;
        private ModalLessEventWrap m_modelLessEvent;
        public Document ActiveDoc { set { m_doc = value; } }
        private SourceGrid.Grid m_grid;

        public ModalLessEventWrap ModalLessEventWrap { set { m_modelLessEvent = value; } }
        /// <summary>
        /// Code of the last requested action: -1 to -5 are the layer pickers listed in ModelParas,
        /// -6 is the drawing import button, -7 is the pipe-curve picker and 2 is the OK button.
        /// Each handler sets the code just before running the event, so ModelParas reflects the
        /// most recent click.
        /// </summary>
        private int m_buttonClickIndex;
        
        /// <summary>
        /// Form height recorded at load time. BuildGradeLoadTable derives every new height from it,
        /// so repeated rebuilds do not keep shrinking the form.
        /// </summary>
        private int m_FromHeight;
        /// <summary>
        /// Distinct CAD layer names of the picked drawing, rebuilt on every successful SelectLayer.
        /// </summary>
        private List<string> m_HideLayers;
        /// <summary>
        /// Linked DWG instance chosen by SelectLayer. It is null when nothing was picked, the pick
        /// failed, or the instance is hidden in the active view.
        /// </summary>
        private ImportInstance m_dwgInst;
        private string[] m_PipeFireSize;

        public ImportInstance DwgInstance { get { return m_dwgInst; } }
        public List<string> HideLayers { get { return m_HideLayers; } }

        /// <summary>
        /// Returns a two-element object array of code and layer name. Codes -1 to -5 take the text
        /// of the matching layer box; any other code, such as 2 from OK or -6 and -7, is paired
        /// with an empty string. For example, after button_UpHead the array is { -3,
        /// textBox_UpHeadLayer.Text }.
        /// </summary>
        public object ModelParas
        {
            get
            {
                string layerName = string.Empty;
                if (m_buttonClickIndex == -1)
                    layerName = textBox_PipeFireLayer.Text;
                else if (m_buttonClickIndex == -2)
                    layerName = textBox_PipeFireTagLayer.Text;
                else if (m_buttonClickIndex == -3)
                    layerName = textBox_UpHeadLayer.Text;
                else if (m_buttonClickIndex == -4)
                    layerName = textBox_DownHeadLayer.Text;
                else if (m_buttonClickIndex == -5)
                    layerName = textBox_UpDownHeadLayer.Text;
                object paras = new object[] { m_buttonClickIndex, layerName };
                return paras;
            }
        }

        /// <summary>
        /// Lets the user pick a linked DWG, then reads layer names and start points from it.
        /// PickObject throws when the user cancels, and the catch turns that into a null instance.
        /// A null or hidden instance ends the method with m_dwgInst cleared.
        /// </summary>
        public void SelectLayer(UIApplication uiapp)
        {
            m_dwgInst = null;

            try
            {
                Reference PickObject = uiapp.ActiveUIDocument.Selection.PickObject(ObjectType.Element, new LinkedDwgFilter(), "选择管支吊架sprinkler的基准点的Cad图纸");
                if (PickObject != null)
                {
                    m_dwgInst = (uiapp.ActiveUIDocument.Document.GetElement(PickObject) as ImportInstance);
                }
            }
            catch
            {
                m_dwgInst = null;
            }

            if (m_dwgInst != null && CheckSel(m_dwgInst))
            {
                // A status window stays open while the drawing geometry and start points are read,
                // and it is closed as soon as the points are known.
                Autodesk.BRIRODOR.CalreRen.UI.StatusBarWinForm Form = new Autodesk.BRIRODOR.CalreRen.UI.StatusBarWinForm();
                Form.Show();
                Form.StartPosition = FormStartPosition.CenterScreen;
                Form.SetStatusBarCaptionAndRange("正在读取Cad图纸中的坐标点。请稍等……", 0);
                Form.SetContinueCount(30);

                #region 捕捉选择图纸中将要隐藏的线型 并将这些线型赋值给m_HideLayers
                DirectShapeGeometryUtil pDirectShapeGeometryUtil = DirectShapeGeometryUtil.CreateNew(m_dwgInst, null);
                //图层数集合
                List<Line> Curve3DList = new List<Line>();
                Curve3DList = pDirectShapeGeometryUtil.GetIncludedCurve();
                // Each curve's layer name is added only once, so 500 lines spread over 3 layers
                // yield 3 entries. The list is replaced on each successful pick.
                m_HideLayers = new List<string>();


                foreach (Line item3d in Curve3DList)
                {
                    string LayerName = "";
                    LayerName = pDirectShapeGeometryUtil.GetCADLayerName(item3d);

                    if (!m_HideLayers.Contains(LayerName))
                        m_HideLayers.Add(LayerName);
                }
                #endregion

                try
                {
                    LinkedDwgHelper settingHelper = new LinkedDwgHelper(uiapp.ActiveUIDocument.Document, m_dwgInst);

                    N_Draw  pN_draw = new N_Draw();
                    // Start points are read only from the layer named in textBox_PipeFireLayer at
                    // this moment, so that box needs its layer before the pick.
                    List<XYZ> startpts = pN_draw.GetPipeFireStartPoint(m_dwgInst, textBox_PipeFireLayer.Text, true);
                    //New to hide all the layers here,just for easy to pick points
                    settingHelper.DrawImpotInstance(true);
                    Form.HideForm();
                    Form.Close();
                    Form = null;

                    // The count text written here is what button_OK_Click checks for emptiness and
                    // what GenPipeFireModel passes on. When no points are found, the box keeps its
                    // earlier text.
                    if (startpts != null && startpts.Count > 0)
                    {
                        textBox_PipeFireStartPts.Text = "已选择" + startpts.Count.ToString() + "个管驱坐标点";

                    }
                }
                catch
                {
                    StaticMethod.ShowStatusMessage(Form, "读取Cad图纸图层出现异常！");
                }
            }
            else
            {
                m_dwgInst = null;
                return;
            }
        }

        /// <summary>
        /// Loads head models for the chosen head layers and lets GenPipeFireStartEnd rewrite the list
        /// through ref with the hangers it places on the pipe layer, split by the split length, on the
        /// active view's level. Errors from that call are swallowed, so the count reported below is
        /// whatever the list holds afterwards.
        /// </summary>
        public void GenPipeFireModel(UIApplication uiapp)
        {
            try
            {
                 
                // Empty head-layer boxes are dropped, so only the filled head layers are looked
                // up. With only the up-head layer filled, the query gets a one-item list.
                List<PipeFireModel> idList = StaticVariable.DACAccess.GetPipeFireHeadId(new List<string> { textBox_UpHeadLayer.Text, textBox_DownHeadLayer.Text, textBox_UpDownHeadLayer.Text }.FindAll(l => l != ""));
                double splitLength;
                StaticMethod.IsDouble(textBox_SplitLength.Text, out splitLength);
                LinkedDwgHelper linkHelper = new LinkedDwgHelper(m_doc, m_dwgInst);
                N_Pipefirev2 pN_Pipefirev2 = new N_Pipefirev2();
                try
                {
                    // The split length is typed in millimetres and divided by 304.8 to get feet,
                    // Revit's internal length unit, so 3000 mm becomes about 9.84 ft.
                    pN_Pipefirev2.GenPipeFireStartEnd(ref idList,textBox_PipeFireStartPts.Text, linkHelper, new List<string> { textBox_PipeFireLayer.Text }, splitLength / 304.8, m_doc.ActiveView.GenLevel);
                }
                catch (Exception ex11)
                {

                }
                System.Diagnostics.Debug.WriteLine("Count of PipeFire:" + idList.Count.ToString());
                // Reverses the DrawImpotInstance(true) call made in SelectLayer. This line is
                // reached even when the generator threw, because that exception is caught just
                // above.
                linkHelper.DrawImpotInstance(false);

                FormMessageBox frmBox;
                if (idList.Count > 0)
                {
                    frmBox = new FormMessageBox("已成功生成管支吊架，数量：" + idList.Count.ToString(), "", false, "数据提示", "");
                    frmBox.Show();

                }
                else
                {
                    frmBox = new FormMessageBox("没有图元生成，请检查参数设置", "", false, "数据提示", "");
                    frmBox.Show();
                }
            }
            catch (Exception ex2)
            {
                // Any failure outside the inner try, for example in the head lookup, is reported
                // here with its message.
                FormMessageBox frmBox2 = new FormMessageBox("图纸转换出现错误：\n" + ex2.Message, "", false, "数据提示", "");
                frmBox2.Show();
            }
        }
        private void UnHideLayers(UIApplication uiapp)
        {
            if (m_dwgInst != null)
            {
                LinkedDwgHelper settingHelper = new LinkedDwgHelper(uiapp.ActiveUIDocument.Document, m_dwgInst);

                //New to hide all the layers here,just for easy to pick points
                settingHelper.DrawImpotInstance(false);

            }
            return;

        }
        private void FormPipeFire_Load(object sender, EventArgs e)
        {
            m_PipeFireSize = new string[]{ "20", "25", "32", "40", "50", "70", "80", "100", "150", "200", "250", "300" };
            
            m_FromHeight = this.Height;

            //ToolTip
            CalreRen.ImageToolTip imageToolTip = new CalreRen.ImageToolTip();
            imageToolTip.SetToolTip(this.button_SelectPts.Handle, "选择cad图中的管驱动点，并转换成族的数据存储至项目文件", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_UpDownHead.Handle, "选择cad图中双头管驱动块", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_UpHead.Handle, "选择cad图中上头管驱动块", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_DownHead.Handle, "选择cad图中下头管驱动块", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_SelectCurves.Handle, "选择cad图中下标记文本块", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_PipeFieTable.Handle, "输出消防设计计算表", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_Measure.Handle, "自定义导入的Cad图纸", this.Text, linkedWin2011UI.Checked, null);
            imageToolTip.SetToolTip(this.button_ClearLayers.Handle, "清除所有cad图形的选择", this.Text, linkedWin2011UI.Checked, null);
        }

        /// <summary>
        /// Every picker button follows the same pattern: it stores its code first and then runs the
        /// event, so the event sees the new code through ModelParas.
        /// </summary>
        private void button_SelectPts_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -1;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }


        private void button_PipeFireTagLayer_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -2;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }

        private void button_UpHead_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -3;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }


        private void button_DownHead_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -4;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }

        private void button_UpDownHead_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -5;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }
  

        /// <summary>
        /// Rebuilds the design-load grid from scratch, with the row count taken from the radio
        /// buttons. Light grade gives 5 data rows plus the header, medium gives 8 plus the header,
        /// and with neither checked the count stays at 6. The previous grid is removed from the
        /// panel and disposed first, so the panel hosts one grid at a time.
        /// </summary>
        private void BuildGradeLoadTable(int DangeGrade)
        {
            if (m_grid != null)
            {
                panel_SourceGrid.Controls.Remove(m_grid);
                m_grid.Dispose();
            }
            m_grid = new SourceGrid.Grid();
            int RowNumber = 5 + 1;
            if (radioButton_GradeLight.Checked)
            {
                RowNumber = 5 + 1;
            }
            else if (radioButton_GradeMedium.Checked)
            {
                RowNumber = 8 + 1;
            }


            //必须先设定好Grid的行和列
            m_grid.Redim(RowNumber, 9);
            // Column 0 numbers the rows, and columns 1 to 8 carry the headers, each with a
            // controller that auto-sizes its column.
            m_grid[0, 0] = new SourceGrid.Cells.Cell("NO.");

            m_grid[0, 1] = new SourceGrid.Cells.Cell("管道公称直径");
            m_grid[0, 2] = new SourceGrid.Cells.Cell("公式(L)");
            m_grid[0, 3] = new SourceGrid.Cells.Cell("消防部门设计负荷(N)");
            m_grid[0, 4] = new SourceGrid.Cells.Cell("消防部门设计负荷(Q)");
            m_grid[0, 5] = new SourceGrid.Cells.Cell("设计负荷（N）");
            m_grid[0, 6] = new SourceGrid.Cells.Cell("设计负荷（Q）");
            m_grid[0, 7] = new SourceGrid.Cells.Cell("最大支管间距");
            m_grid[0, 8] = new SourceGrid.Cells.Cell("Design Margin");
            for (int j = 1; j < 9; j++)
            {
                m_grid[0, j].AddController(new BrabeTra.ColumAutoSizeController());
            }

            CachedDataViewRelationalImplement tempDAC = StaticVariable.DACAccess;
            // The table is read again on every rebuild. Both grades use the same table, and the
            // grade only limits how many of its rows are shown.
            DataTable GetPipeFireTable = tempDAC.GetPipeFireTable();
            //在DataCenter中读取数据
            int i;
            // Grid row i shows the table's row i-1: its field k fills grid column k. Grid rows past
            // the table's last row keep only their number.
            for (i = 1; i < RowNumber; i++)
            {
                m_grid[i, 0] = new SourceGrid.Cells.Cell(i);
                DataRow row = i <= GetPipeFireTable.Rows.Count ? GetPipeFireTable.Rows[i - 1] : null;
                // The table's column 0 is not shown, since grid column 0 holds the row number, and
                // copying stops at the table's last column.
                for (int colNum = 1; row != null && colNum < GetPipeFireTable.Columns.Count; colNum++)
                {
                    string temp;
                    double tempNumber;

                    temp = row[colNum].ToString();
                    if (StaticMethod.IsDouble(temp, out tempNumber))
                    {
                        // Numeric text is rounded to GlobalConstant.ScreamWindowPrecise decimals
                        // by formatting and reparsing. With a precision of 2, 12.3456 becomes
                        // "12.35" and then 12.35.
                        tempNumber = Convert.ToDouble(tempNumber.ToString("f" + GlobalConstant.ScreamWindowPrecise.ToString()));
                        m_grid[i, colNum] = new SourceGrid.Cells.Cell(tempNumber);
                    }
                    else
                    {
                        m_grid[i, colNum] = new SourceGrid.Cells.Cell(temp);
                    }
                    // Cells that have an editor are made non-editable, so the table is
                    // display-only.
                    if (m_grid[i, colNum].Editor != null)
                        m_grid[i, colNum].Editor.EditableMode = SourceGrid.EditableMode.None;
                    m_grid[i, colNum].AddController(new BrabeTra.ColumAutoSizeController());
                }
            }
            m_grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            //设置颜色
            m_grid.BackColor = System.Drawing.Color.White;
            m_grid.Location = new System.Drawing.Point(0, 17);
            // The grid takes the panel's width less one pixel and two thirds of its height, placed
            // 17 pixels down. A 150-pixel panel gives a 100-pixel grid.
            m_grid.Size = new System.Drawing.Size(panel_SourceGrid.Size.Width-1, panel_SourceGrid.Size.Height-this.panel_SourceGrid.Size.Height/3);
            panel_SourceGrid.Controls.Add(m_grid);

            // The form height is computed from m_FromHeight, so every rebuild yields the same
            // height: 50 pixels less than at load with the designed 150-pixel panel. The form then
            // stays on top with a fixed single border.
            this.Size = new System.Drawing.Size(this.Size.Width, m_FromHeight - this.panel_SourceGrid.Size.Height / 3);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.TopMost = true;
        }

        /// <summary>
        /// CheckedChanged fires for the button being unchecked as well as the one being checked, so
        /// switching grade rebuilds the grid twice. Both rebuilds read the same radio states and
        /// produce the same table.
        /// </summary>
        private void radioButton_GradeLight_CheckedChanged(object sender, EventArgs e)
        {
            BuildGradeLoadTable(1);
        }
        private void radioButton_GradeMedium_CheckedChanged(object sender, EventArgs e)
        {
            BuildGradeLoadTable(2);
        }




        /// <summary>
        /// Validates the inputs in order and stops at the first failure with a message, leaving
        /// DialogResult at None. Only when all checks pass does it send code 2 through the event,
        /// and it then sets DialogResult to None again so the form stays open.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            
            double temp;
            // The start-point box holds the count text written by SelectLayer, so this check
            // passes once points were read or text was typed there.
            if (string.IsNullOrEmpty(textBox_PipeFireStartPts.Text) || string.IsNullOrEmpty(textBox_PipeFireLayer.Text))
            {
                FormMessageBox frmBox = new FormMessageBox("请选择需要转换为族的管支吊架sprinkler支架起点！", "", false, "数据提示", "");
                frmBox.Show();
                DialogResult = DialogResult.None;
                return;   
            }
           
            // Only the format of the tag-to-pipe distance is checked here.
            if (!StaticMethod.IsDouble(textBox_MaxdistTagToPipe.Text, out temp))
            {
                FormMessageBox frmBox = new FormMessageBox("请正确输入标记文字到管道的最大值！", "", false, "数据提示", "");
                frmBox.Show();
                DialogResult = DialogResult.None;
                return;
            }
            
            // Requires at least one head layer and at least one head block name, but they need not
            // come from the same row. An up-head layer with only a down-head block name passes.
            if ((string.IsNullOrEmpty(textBox_UpDownHeadLayer.Text) && string.IsNullOrEmpty(textBox_UpHeadLayer.Text) && string.IsNullOrEmpty(textBox_DownHeadLayer.Text)) ||
                (string.IsNullOrEmpty(textBox_UpDownHeadType.Text) && string.IsNullOrEmpty(textBox_UpHeadType.Text) && string.IsNullOrEmpty(textBox_DownHeadType.Text)))
            {
                FormMessageBox frmBox = new FormMessageBox("请选择上头或者下头或者双头管支吊架的Cad图层！", "", false, "数据提示", "");
                frmBox.Show();
                DialogResult = DialogResult.None;
                return;
            }
   
            if (!StaticMethod.IsDouble(textBox_SplitLength.Text, out temp))
            {
                FormMessageBox frmBox = new FormMessageBox("请正确输入管支架切分长度！", "", false, "数据提示", "");
                frmBox.Show();
                DialogResult = DialogResult.None;
                return;
            }
            IList<Element> elements = new List<Element>();
            // Family symbols of the CMJ_Sprinkler category are required, and a null result stops
            // here with a prompt to load the family.
            elements = GeneralClass.GetFamilySymbolsByCategory(m_doc, "CMJ_Sprinkler");
            if (elements == null)
            {
                FormMessageBox frmBox = new FormMessageBox("未找到管支吊架，请载入管支支架族conics！", "", false, "数据提示", "");
                frmBox.Show();
                DialogResult = DialogResult.None;
                return;
            }
            // If no wrapper was set through ModalLessEventWrap, the click does nothing after
            // validation.
            if (m_modelLessEvent != null)
            {
                m_buttonClickIndex = 2;
                VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
                m_modelLessEvent.Execute(mle);
                    DialogResult = DialogResult.None;
            }
        }


        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Export needs the data access object; without it, an error is logged and nothing is
        /// exported. A successful export resets DialogResult to None so the form stays open.
        /// </summary>
        private void button_PipeFieTable_Click(object sender, EventArgs e)
        {
            if (StaticVariable.DACAccess == null)
            {
                ModelDataAccessHandler.LogAccessHandler.WriteLog("DesignAccess为null！", System.Diagnostics.TraceEventType.Error);
                return;
            }
            if (ExportPipeFireTable.ExportExcel(m_doc))
            {
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Only direct children of the form are visited, which covers every text box on it,
        /// including textBox_Tip and the start-point box. Afterwards button_OK_Click refuses to run
        /// until points and layers are chosen again.
        /// </summary>
        private void button_ClearLayers_Click(object sender, EventArgs e)
        {
            foreach (Control item in this.Controls)
            {
                if ( item is System.Windows.Forms.TextBox )
                {
                    (item as System.Windows.Forms.TextBox).Text = null;
                }
            }
        }

        private void button_Measure_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -6;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }

        private void button_SelectCurves_Click(object sender, EventArgs e)
        {
            m_buttonClickIndex = -7;
            VerifyModelLessEvent mle = new VerifyModelLessEvent(this);
            m_modelLessEvent.Execute(mle);
        }

        /// <summary>
        /// Returns true when the instance is visible in the document's active view; SelectLayer
        /// discards picks that fail this check.
        /// </summary>
        private bool CheckSel(ImportInstance inst)
        {
            return !inst.IsHidden(m_doc.ActiveView);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Button button_ClearLayers;
        private System.Windows.Forms.TextBox textBox_Tip;
        private System.Windows.Forms.Button button_SelectPts;
        private System.Windows.Forms.TextBox textBox_PipeFireStartPts;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_UpHeadLayer;
        private System.Windows.Forms.Button button_UpHead;
        private System.Windows.Forms.Button button_PipeFireTagLayer;
        private System.Windows.Forms.TextBox textBox_PipeFireTagLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_PipeFireLayer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_UpHeadType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_DownHead;
        private System.Windows.Forms.TextBox textBox_DownHeadLayer;
        private System.Windows.Forms.TextBox textBox_DownHeadType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_MaxdistTagToPipe;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_PipeFieTable;
        private CalreRen.UI.GroupBoxRound groupBox_TableHolder;
        private System.Windows.Forms.RadioButton radioButton_GradeMedium;
        private System.Windows.Forms.RadioButton radioButton_GradeLight;
        /// <summary>
        /// Hosts the SourceGrid built by BuildGradeLoadTable. Neither grade button starts checked,
        /// so the panel stays empty until one is chosen.
        /// </summary>
        private System.Windows.Forms.Panel panel_SourceGrid;
        private System.Windows.Forms.ToolTip toolTip_Startpt;
        private System.Windows.Forms.ToolTip toolTip_TagText;
        private System.Windows.Forms.ToolTip toolTip_UpHead;
        private System.Windows.Forms.ToolTip toolTip_DownHead;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button_Measure;
        private System.Windows.Forms.Button button_UpDownHead;
        private System.Windows.Forms.TextBox textBox_UpDownHeadLayer;
        private System.Windows.Forms.TextBox textBox_UpDownHeadType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ToolTip toolTip_UpDownHead;
        private System.Windows.Forms.Button button_SelectCurves;
        private System.Windows.Forms.ToolTip toolTip_Curves;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_SplitLength;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_ClearLayers = new System.Windows.Forms.Button();
            this.textBox_Tip = new System.Windows.Forms.TextBox();
            this.button_SelectPts = new System.Windows.Forms.Button();
            this.textBox_PipeFireStartPts = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_UpHeadLayer = new System.Windows.Forms.TextBox();
            this.button_UpHead = new System.Windows.Forms.Button();
            this.button_PipeFireTagLayer = new System.Windows.Forms.Button();
            this.textBox_PipeFireTagLayer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_PipeFireLayer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_UpHeadType = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button_DownHead = new System.Windows.Forms.Button();
            this.textBox_DownHeadLayer = new System.Windows.Forms.TextBox();
            this.textBox_DownHeadType = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_MaxdistTagToPipe = new System.Windows.Forms.TextBox();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_PipeFieTable = new System.Windows.Forms.Button();
            this.groupBox_TableHolder = new CalreRen.UI.GroupBoxRound();
            this.radioButton_GradeMedium = new System.Windows.Forms.RadioButton();
            this.radioButton_GradeLight = new System.Windows.Forms.RadioButton();
            this.panel_SourceGrid = new System.Windows.Forms.Panel();
            this.toolTip_Startpt = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_TagText = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_UpHead = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_DownHead = new System.Windows.Forms.ToolTip(this.components);
            this.label8 = new System.Windows.Forms.Label();
            this.button_Measure = new System.Windows.Forms.Button();
            this.button_UpDownHead = new System.Windows.Forms.Button();
            this.textBox_UpDownHeadLayer = new System.Windows.Forms.TextBox();
            this.textBox_UpDownHeadType = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.toolTip_UpDownHead = new System.Windows.Forms.ToolTip(this.components);
            this.button_SelectCurves = new System.Windows.Forms.Button();
            this.toolTip_Curves = new System.Windows.Forms.ToolTip(this.components);
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_SplitLength = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox_TableHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(110, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "图层";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(256, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 1;
            this.label9.Text = "块名";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "起点图层：";
            // 
            // textBox_PipeFireLayer
            // 
            this.textBox_PipeFireLayer.Location = new System.Drawing.Point(110, 28);
            this.textBox_PipeFireLayer.Name = "textBox_PipeFireLayer";
            this.textBox_PipeFireLayer.Size = new System.Drawing.Size(140, 21);
            this.textBox_PipeFireLayer.TabIndex = 3;
            // 
            // textBox_PipeFireStartPts
            // 
            this.textBox_PipeFireStartPts.Location = new System.Drawing.Point(256, 28);
            this.textBox_PipeFireStartPts.Name = "textBox_PipeFireStartPts";
            this.textBox_PipeFireStartPts.Size = new System.Drawing.Size(140, 21);
            this.textBox_PipeFireStartPts.TabIndex = 4;
            // 
            // button_SelectPts
            // 
            this.button_SelectPts.Location = new System.Drawing.Point(402, 28);
            this.button_SelectPts.Name = "button_SelectPts";
            this.button_SelectPts.Size = new System.Drawing.Size(26, 21);
            this.button_SelectPts.TabIndex = 5;
            this.button_SelectPts.Text = "...";
            this.button_SelectPts.UseVisualStyleBackColor = true;
            this.button_SelectPts.Click += new System.EventHandler(this.button_SelectPts_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "标记图层：";
            // 
            // textBox_PipeFireTagLayer
            // 
            this.textBox_PipeFireTagLayer.Location = new System.Drawing.Point(110, 55);
            this.textBox_PipeFireTagLayer.Name = "textBox_PipeFireTagLayer";
            this.textBox_PipeFireTagLayer.Size = new System.Drawing.Size(286, 21);
            this.textBox_PipeFireTagLayer.TabIndex = 7;
            // 
            // button_PipeFireTagLayer
            // 
            this.button_PipeFireTagLayer.Location = new System.Drawing.Point(402, 55);
            this.button_PipeFireTagLayer.Name = "button_PipeFireTagLayer";
            this.button_PipeFireTagLayer.Size = new System.Drawing.Size(26, 21);
            this.button_PipeFireTagLayer.TabIndex = 8;
            this.button_PipeFireTagLayer.Text = "...";
            this.button_PipeFireTagLayer.UseVisualStyleBackColor = true;
            this.button_PipeFireTagLayer.Click += new System.EventHandler(this.button_PipeFireTagLayer_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "上头：";
            // 
            // textBox_UpHeadLayer
            // 
            this.textBox_UpHeadLayer.Location = new System.Drawing.Point(110, 82);
            this.textBox_UpHeadLayer.Name = "textBox_UpHeadLayer";
            this.textBox_UpHeadLayer.Size = new System.Drawing.Size(140, 21);
            this.textBox_UpHeadLayer.TabIndex = 10;
            // 
            // textBox_UpHeadType
            // 
            this.textBox_UpHeadType.Location = new System.Drawing.Point(256, 82);
            this.textBox_UpHeadType.Name = "textBox_UpHeadType";
            this.textBox_UpHeadType.Size = new System.Drawing.Size(140, 21);
            this.textBox_UpHeadType.TabIndex = 11;
            // 
            // button_UpHead
            // 
            this.button_UpHead.Location = new System.Drawing.Point(402, 82);
            this.button_UpHead.Name = "button_UpHead";
            this.button_UpHead.Size = new System.Drawing.Size(26, 21);
            this.button_UpHead.TabIndex = 12;
            this.button_UpHead.Text = "...";
            this.button_UpHead.UseVisualStyleBackColor = true;
            this.button_UpHead.Click += new System.EventHandler(this.button_UpHead_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "下头：";
            // 
            // textBox_DownHeadLayer
            // 
            this.textBox_DownHeadLayer.Location = new System.Drawing.Point(110, 109);
            this.textBox_DownHeadLayer.Name = "textBox_DownHeadLayer";
            this.textBox_DownHeadLayer.Size = new System.Drawing.Size(140, 21);
            this.textBox_DownHeadLayer.TabIndex = 14;
            // 
            // textBox_DownHeadType
            // 
            this.textBox_DownHeadType.Location = new System.Drawing.Point(256, 109);
            this.textBox_DownHeadType.Name = "textBox_DownHeadType";
            this.textBox_DownHeadType.Size = new System.Drawing.Size(140, 21);
            this.textBox_DownHeadType.TabIndex = 15;
            // 
            // button_DownHead
            // 
            this.button_DownHead.Location = new System.Drawing.Point(402, 109);
            this.button_DownHead.Name = "button_DownHead";
            this.button_DownHead.Size = new System.Drawing.Size(26, 21);
            this.button_DownHead.TabIndex = 16;
            this.button_DownHead.Text = "...";
            this.button_DownHead.UseVisualStyleBackColor = true;
            this.button_DownHead.Click += new System.EventHandler(this.button_DownHead_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 17;
            this.label7.Text = "双头：";
            // 
            // textBox_UpDownHeadLayer
            // 
            this.textBox_UpDownHeadLayer.Location = new System.Drawing.Point(110, 136);
            this.textBox_UpDownHeadLayer.Name = "textBox_UpDownHeadLayer";
            this.textBox_UpDownHeadLayer.Size = new System.Drawing.Size(140, 21);
            this.textBox_UpDownHeadLayer.TabIndex = 18;
            // 
            // textBox_UpDownHeadType
            // 
            this.textBox_UpDownHeadType.Location = new System.Drawing.Point(256, 136);
            this.textBox_UpDownHeadType.Name = "textBox_UpDownHeadType";
            this.textBox_UpDownHeadType.Size = new System.Drawing.Size(140, 21);
            this.textBox_UpDownHeadType.TabIndex = 19;
            // 
            // button_UpDownHead
            // 
            this.button_UpDownHead.Location = new System.Drawing.Point(402, 136);
            this.button_UpDownHead.Name = "button_UpDownHead";
            this.button_UpDownHead.Size = new System.Drawing.Size(26, 21);
            this.button_UpDownHead.TabIndex = 20;
            this.button_UpDownHead.Text = "...";
            this.button_UpDownHead.UseVisualStyleBackColor = true;
            this.button_UpDownHead.Click += new System.EventHandler(this.button_UpDownHead_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 167);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 21;
            this.label8.Text = "管道线：";
            // 
            // button_SelectCurves
            // 
            this.button_SelectCurves.Location = new System.Drawing.Point(110, 163);
            this.button_SelectCurves.Name = "button_SelectCurves";
            this.button_SelectCurves.Size = new System.Drawing.Size(75, 21);
            this.button_SelectCurves.TabIndex = 22;
            this.button_SelectCurves.Text = "选择";
            this.button_SelectCurves.UseVisualStyleBackColor = true;
            this.button_SelectCurves.Click += new System.EventHandler(this.button_SelectCurves_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(256, 167);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 23;
            this.label13.Text = "图纸：";
            // 
            // button_Measure
            // 
            this.button_Measure.Location = new System.Drawing.Point(321, 163);
            this.button_Measure.Name = "button_Measure";
            this.button_Measure.Size = new System.Drawing.Size(75, 21);
            this.button_Measure.TabIndex = 24;
            this.button_Measure.Text = "导入";
            this.button_Measure.UseVisualStyleBackColor = true;
            this.button_Measure.Click += new System.EventHandler(this.button_Measure_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 25;
            this.label5.Text = "标记至管道：";
            // 
            // textBox_MaxdistTagToPipe
            // 
            this.textBox_MaxdistTagToPipe.Location = new System.Drawing.Point(110, 190);
            this.textBox_MaxdistTagToPipe.Name = "textBox_MaxdistTagToPipe";
            this.textBox_MaxdistTagToPipe.Size = new System.Drawing.Size(140, 21);
            this.textBox_MaxdistTagToPipe.TabIndex = 26;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(256, 194);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 27;
            this.label6.Text = "mm";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 221);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 28;
            this.label11.Text = "切分长度：";
            // 
            // textBox_SplitLength
            // 
            this.textBox_SplitLength.Location = new System.Drawing.Point(110, 217);
            this.textBox_SplitLength.Name = "textBox_SplitLength";
            this.textBox_SplitLength.Size = new System.Drawing.Size(140, 21);
            this.textBox_SplitLength.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(256, 221);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 30;
            this.label12.Text = "mm";
            // 
            // groupBox_TableHolder
            // 
            this.groupBox_TableHolder.Controls.Add(this.label14);
            this.groupBox_TableHolder.Controls.Add(this.radioButton_GradeLight);
            this.groupBox_TableHolder.Controls.Add(this.radioButton_GradeMedium);
            this.groupBox_TableHolder.Controls.Add(this.button_PipeFieTable);
            this.groupBox_TableHolder.Controls.Add(this.panel_SourceGrid);
            this.groupBox_TableHolder.Location = new System.Drawing.Point(12, 244);
            this.groupBox_TableHolder.Name = "groupBox_TableHolder";
            this.groupBox_TableHolder.Size = new System.Drawing.Size(426, 200);
            this.groupBox_TableHolder.TabIndex = 31;
            this.groupBox_TableHolder.Text = "设计负荷表";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "危险等级：";
            // 
            // radioButton_GradeLight
            // 
            this.radioButton_GradeLight.AutoSize = true;
            this.radioButton_GradeLight.Location = new System.Drawing.Point(80, 20);
            this.radioButton_GradeLight.Name = "radioButton_GradeLight";
            this.radioButton_GradeLight.Size = new System.Drawing.Size(71, 16);
            this.radioButton_GradeLight.TabIndex = 1;
            this.radioButton_GradeLight.Text = "轻危险级";
            this.radioButton_GradeLight.UseVisualStyleBackColor = true;
            this.radioButton_GradeLight.CheckedChanged += new System.EventHandler(this.radioButton_GradeLight_CheckedChanged);
            // 
            // radioButton_GradeMedium
            // 
            this.radioButton_GradeMedium.AutoSize = true;
            this.radioButton_GradeMedium.Location = new System.Drawing.Point(170, 20);
            this.radioButton_GradeMedium.Name = "radioButton_GradeMedium";
            this.radioButton_GradeMedium.Size = new System.Drawing.Size(71, 16);
            this.radioButton_GradeMedium.TabIndex = 2;
            this.radioButton_GradeMedium.Text = "中危险级";
            this.radioButton_GradeMedium.UseVisualStyleBackColor = true;
            this.radioButton_GradeMedium.CheckedChanged += new System.EventHandler(this.radioButton_GradeMedium_CheckedChanged);
            // 
            // button_PipeFieTable
            // 
            this.button_PipeFieTable.Location = new System.Drawing.Point(340, 16);
            this.button_PipeFieTable.Name = "button_PipeFieTable";
            this.button_PipeFieTable.Size = new System.Drawing.Size(75, 23);
            this.button_PipeFieTable.TabIndex = 3;
            this.button_PipeFieTable.Text = "输出";
            this.button_PipeFieTable.UseVisualStyleBackColor = true;
            this.button_PipeFieTable.Click += new System.EventHandler(this.button_PipeFieTable_Click);
            // 
            // panel_SourceGrid
            // 
            this.panel_SourceGrid.Location = new System.Drawing.Point(6, 44);
            this.panel_SourceGrid.Name = "panel_SourceGrid";
            this.panel_SourceGrid.Size = new System.Drawing.Size(414, 150);
            this.panel_SourceGrid.TabIndex = 4;
            // 
            // textBox_Tip
            // 
            this.textBox_Tip.Location = new System.Drawing.Point(12, 450);
            this.textBox_Tip.Multiline = true;
            this.textBox_Tip.Name = "textBox_Tip";
            this.textBox_Tip.ReadOnly = true;
            this.textBox_Tip.Size = new System.Drawing.Size(426, 40);
            this.textBox_Tip.TabIndex = 32;
            // 
            // button_ClearLayers
            // 
            this.button_ClearLayers.Location = new System.Drawing.Point(12, 500);
            this.button_ClearLayers.Name = "button_ClearLayers";
            this.button_ClearLayers.Size = new System.Drawing.Size(75, 23);
            this.button_ClearLayers.TabIndex = 33;
            this.button_ClearLayers.Text = "清除";
            this.button_ClearLayers.UseVisualStyleBackColor = true;
            this.button_ClearLayers.Click += new System.EventHandler(this.button_ClearLayers_Click);
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(282, 500);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 34;
            this.button_OK.Text = "生成";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(363, 500);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 35;
            this.button_Cancel.Text = "取消";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // FormPipeFire
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 535);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_PipeFireLayer);
            this.Controls.Add(this.textBox_PipeFireStartPts);
            this.Controls.Add(this.button_SelectPts);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_PipeFireTagLayer);
            this.Controls.Add(this.button_PipeFireTagLayer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_UpHeadLayer);
            this.Controls.Add(this.textBox_UpHeadType);
            this.Controls.Add(this.button_UpHead);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox_DownHeadLayer);
            this.Controls.Add(this.textBox_DownHeadType);
            this.Controls.Add(this.button_DownHead);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox_UpDownHeadLayer);
            this.Controls.Add(this.textBox_UpDownHeadType);
            this.Controls.Add(this.button_UpDownHead);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.button_SelectCurves);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.button_Measure);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_MaxdistTagToPipe);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBox_SplitLength);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.groupBox_TableHolder);
            this.Controls.Add(this.textBox_Tip);
            this.Controls.Add(this.button_ClearLayers);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormPipeFire";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "管支吊架";
            this.Load += new System.EventHandler(this.FormPipeFire_Load);
            this.groupBox_TableHolder.ResumeLayout(false);
            this.groupBox_TableHolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
