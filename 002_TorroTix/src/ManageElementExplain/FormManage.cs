/*
 * Hosts the modeless review window: a category combo box, a grid of element name, category, owner
 * view and a fixed "否" column, and an Excel export. The constructor wires Data, DoExecute and
 * CancellEvent together and creates the ExternalEvent. A 500 ms timer raises that event whenever
 * CancellEvent's document handler has left a pending element id, which is how this modeless form
 * gets work into Revit's API context. Changing the combo box cancels the current DoExecute run and
 * reloads the grid from DoExecute.GetElmenetColl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using OfficeOpenXml;
using Color = System.Drawing.Color;
using ComboBox = System.Windows.Forms.ComboBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using View = Autodesk.Revit.DB.View;

namespace ManageElementExplain
{
    public class FormManage : Form
    {
        /// <summary>
        /// data.execute must exist before CancellEvent is built, because its document handler reads
        /// data.execute on every change.
        /// </summary>
        public FormManage(UIApplication uiApp)
        {
            this.InitializeComponent();
            this.uidoc = uiApp.ActiveUIDocument;
            this.uiapp = uiApp;
            this.data = new Data(uiApp);
            this.data.execute = new DoExecute(this.data);
            CancellEvent canctellEvent = new CancellEvent(this.data);
            this.data.External = ExternalEvent.Create(canctellEvent);
        }

        /// <summary>
        /// The timer runs from Load until FormClosed.
        /// </summary>
        private void FormManage_Load(object sender, EventArgs e)
        {
            this.timer1.Start();
        }

        private void dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// The combo text is used only as a substring of the element name; null becomes empty,
        /// which matches every element. Any exception is shown and gives an empty list.
        /// </summary>
        private List<Autodesk.Revit.DB.Element> GetCatgeoryData(string selectitemText)
        {
            List<Autodesk.Revit.DB.Element> result;
            try
            {
                string name = selectitemText ?? string.Empty;
                // Passing INVALID takes the else branch of FilterElmentColl, which keeps
                // everything except annotation crop boundaries.
                result = this.FilterElmentColl(BuiltInCategory.INVALID).Where(f => f.Name.Contains(name)).ToList<Autodesk.Revit.DB.Element>();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                result = new List<Autodesk.Revit.DB.Element>();
            }
            return result;
        }

        /// <summary>
        /// Elements with a null category are dropped in both branches. Only
        /// OST_AnnotationCropBoundary selects the crop boundaries themselves.
        /// </summary>
        private List<Autodesk.Revit.DB.Element> FilterElmentColl(BuiltInCategory builtInCategory)
        {
            List<Autodesk.Revit.DB.Element> list = this.data.execute.GetElmenetColl();
            List<Autodesk.Revit.DB.Element> result;
            if (builtInCategory == BuiltInCategory.OST_AnnotationCropBoundary)
            {
                result = list.AsEnumerable<Autodesk.Revit.DB.Element>().Where(f => f.Category != null && f.Category.Id == new ElementId(BuiltInCategory.OST_AnnotationCropBoundary)).ToList<Autodesk.Revit.DB.Element>();
            }
            else
            {
                result = list.AsEnumerable<Autodesk.Revit.DB.Element>().Where(f => f.Category != null && f.Category.Id != new ElementId(BuiltInCategory.OST_AnnotationCropBoundary)).ToList<Autodesk.Revit.DB.Element>();
            }
            return result;
        }

        /// <summary>
        /// elements is replaced by the new list, in grid row order. The count label reads the
        /// grid's row count after adding. Because the caller clears the grid first and users cannot
        /// add rows, that count equals the list length.
        /// </summary>
        private void LoadCategoryData(List<Autodesk.Revit.DB.Element> elemList, string selectitemText)
        {
            try
            {
                this.elements = elemList;
                foreach (Autodesk.Revit.DB.Element element in elemList)
                {
                    View view = this.uidoc.Document.GetElement(element.OwnerViewId) as View;
                    string location = view != null ? view.Name : string.Empty;
                    string category = element.Category != null ? element.Category.Name : string.Empty;
                    this.dgv.Rows.Add(element.Name, category, location, "否");
                }
                this.elementNUmber.Text = "匹配部件 " + "共计" + this.dgv.Rows.Count.ToString() + "个";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Rows are cleared and the running execute is cancelled before the reload, so stale rows
        /// and pending work do not mix with the new list.
        /// </summary>
        private void cbCategory_SelectedIndexChanged(object sender = null, EventArgs e = null)
        {
            this.dgv.Rows.Clear();
            this.data.execute.Cancel();
            this.LoadCategoryData(this.GetCatgeoryData(this.cbCategory.Text), this.cbCategory.Text);
        }

        /// <summary>
        /// Raising repeats on every tick while an id is pending. CancellEvent.Execute clears the id
        /// after it commits or when the element is gone.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.data.LocationElementId != null && this.data.External != null)
            {
                this.data.External.Raise();
            }
        }

        private void dgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// State can be null when no run is active, hence the null-conditional call.
        /// </summary>
        private void FormManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.timer1.Stop();
            this.data.execute.State?.Cancel();
        }

        /// <summary>
        /// Items are cleared before adding, so repeated calls do not duplicate entries. Setting
        /// SelectedIndex to 0 fires SelectedIndexChanged, which loads the grid before the window
        /// appears.
        /// </summary>
        public void ShowForm()
        {
            cbCategory.Items.Clear();
            dgv.AutoGenerateColumns = false;
            cbCategory.Items.AddRange(new object[] { "门窗缺少替换", "门窗使用不同替换", "轴网缺少单位标注", "当前轴网缺少标注", "剖面号缺少视图名称" });
            cbCategory.SelectedIndex = 0;
            this.Show();
        }

        /// <summary>
        /// Returns early when the grid is empty or the dialog is cancelled. An existing file is
        /// deleted so that ExcelPackage starts a new workbook instead of loading the old one.
        /// Loading the old one could clash with the worksheet name added below.
        /// </summary>
        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            if (dgv.Rows.Count == 0) return;
            DialogResult dr = this.ExcelSaveFileDialog1.ShowDialog();
            if (dr != DialogResult.OK) return;
            string path = this.ExcelSaveFileDialog1.FileName;
            var file = new FileInfo(path);
            {
                if (file.Exists)
                {

                    file.Delete();
                    file = new FileInfo(path);
                }

            }

            using (var package = new ExcelPackage(file))
            {
                var ws = package.Workbook.Worksheets.Add(cbCategory.Text);
                WriteGridToExcel(dgv, ws);
                package.Save();
            }
        }

        /// <summary>
        /// Writes headers in row 1 and grid rows from row 2, since EPPlus cells are 1-based. The
        /// header and data loops read the first columnkeyCnt columns by index, so they rely on the
        /// visible columns being the leading ones.
        /// </summary>
        private void WriteGridToExcel(DataGridView table, ExcelWorksheet ws)
        {
            // 给excel工作簿赋值
            int columnkeyCnt = 0;
            int columnRealCnt = 0;
            bool mAutoHeadings = true;
            bool mSecondHead = false;

            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (table.Columns[i].Visible)
                {
                    columnkeyCnt++;
                    columnRealCnt++;
                }
            }

            // mAutoHeadings is always true and mSecondHead always false here, so rowOffset ends at
            // 1.
            int rowOffset = 0;
            if (mAutoHeadings)
            {
                for (int i = 0; columnkeyCnt > i; i++)
                {
                    ws.Cells[1, i + 1].Value = table.Columns[i].HeaderText;
                }
                rowOffset = 1;
                if (mSecondHead)
                {
                    for (int i = 0; columnkeyCnt > i; i++)
                    {
                        ws.Cells[2, i + 1].Value = table.Columns[i].HeaderText;
                    }
                    rowOffset = 2;
                }
            }
            int next = rowOffset;
            int HH = table.Rows.Count;
            var widths = new double[HH, columnkeyCnt];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataGridViewRow dsrow = table.Rows[i];
                for (int j = 0; j < columnkeyCnt; j++)
                {
                    if (table.Columns[j].Visible)
                    {
                        string title = "";
                        // A non-empty string NullValue on a column is written for every row in
                        // place of the cell value. A null cell value leaves its Excel cell empty.
                        if (table.Columns[j].DefaultCellStyle.NullValue != null)
                            title = (string)table.Columns[j].DefaultCellStyle.NullValue;
                        if (title == "")
                        {
                            if (dsrow.Cells[j].Value != null)
                            {
                                ws.Cells[i + 1 + next, j + 1].Value = dsrow.Cells[j].Value;
                            }
                        }
                        else
                        {
                            ws.Cells[i + 1 + next, j + 1].Value = title;
                        }
                        // Minimum widths: the first column gets 20 when its value has two
                        // characters or fewer, otherwise 25, and a null value also gets 25. Every
                        // other column gets 22.
                        if (j == 0)
                        {
                            if (table.Rows[i].Cells[j].Value != null && table.Rows[i].Cells[j].Value.ToString().Length <= 2)
                            {
                                widths[i, j] = 20;
                            }
                            else
                            {
                                widths[i, j] = 25;
                            }

                        }
                        else
                        {
                            widths[i, j] = 22;
                        }


                    }
                }
            }
            // Auto-fit runs first and is then only widened. For example, a second column
            // auto-fitted to 15 ends at 22, while one fitted to 30 stays at 30.
            ws.Cells.AutoFitColumns();
            int kk = table.Rows.Count;
            for (int i = 0; i < kk; i++)
            {
                DataGridViewRow dsrow = table.Rows[i];
                for (int j = 0; j < columnkeyCnt; j++)
                {
                    if (table.Columns[j].Visible && widths[i, j] > ws.Column(j + 1).Width)
                    {
                        ws.Column(j + 1).Width = widths[i, j];
                    }
                }
            }

        }

        /// <summary>
        /// Disposes the designer container holding the timer before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: four read-only, non-resizable grid columns, a 500 ms timer, and a save
        /// dialog limited to .xlsx.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormManage));
            this.dgv = new DataGridView();
            this.columnsErrorType = new DataGridViewTextBoxColumn();
            this.columnElmentId = new DataGridViewTextBoxColumn();
            this.columnlocation = new DataGridViewTextBoxColumn();
            this.columnProblem = new DataGridViewTextBoxColumn();
            this.cbCategory = new ComboBox();
            this.label1 = new Label();
            this.elementNUmber = new Label();
            this.timer1 = new Timer(this.components);
            this.label2 = new Label();
            this.btnExportExcel = new Button();
            this.ExcelSaveFileDialog1 = new SaveFileDialog();
            ((ISupportInitialize)this.dgv).BeginInit();
            base.SuspendLayout();
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToResizeColumns = false;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.BackgroundColor = Color.White;
            this.dgv.BorderStyle = BorderStyle.None;
            this.dgv.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dgv.Columns.AddRange(new DataGridViewColumn[]
            {
                this.columnsErrorType,
                this.columnElmentId,
                this.columnlocation,
                this.columnProblem
            });
            this.dgv.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dgv.GridColor = Color.White;
            this.dgv.Location = new Point(0, 52);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 30;
            this.dgv.RowTemplate.Height = 23;
            this.dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new Size(1101, 362);
            this.dgv.TabIndex = 3;
            this.dgv.CellEndEdit += this.dgv_CellEndEdit;
            this.dgv.CellEnter += this.dgv_CellEnter;
            this.dgv.CellMouseDoubleClick += this.dgv_CellMouseDoubleClick;
            this.columnsErrorType.HeaderText = "部件名称";
            this.columnsErrorType.Name = "columnsErrorType";
            this.columnsErrorType.ReadOnly = true;
            this.columnsErrorType.Resizable = DataGridViewTriState.False;
            this.columnsErrorType.Width = 170;
            this.columnElmentId.HeaderText = "所属专业";
            this.columnElmentId.Name = "columnElmentId";
            this.columnElmentId.ReadOnly = true;
            this.columnElmentId.Resizable = DataGridViewTriState.False;
            this.columnElmentId.Width = 125;
            this.columnlocation.HeaderText = "位置";
            this.columnlocation.Name = "columnlocation";
            this.columnlocation.ReadOnly = true;
            this.columnlocation.Resizable = DataGridViewTriState.False;
            this.columnlocation.Width = 160;
            this.columnProblem.HeaderText = "自动匹配";
            this.columnProblem.Name = "columnProblem";
            this.columnProblem.ReadOnly = true;
            this.columnProblem.Resizable = DataGridViewTriState.False;
            this.columnProblem.Width = 195;
            this.cbCategory.DropDownHeight = 400;
            this.cbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCategory.FormattingEnabled = true;
            this.cbCategory.Location = new Point(50, 22);
            this.cbCategory.Name = "cbCategory";
            this.cbCategory.Size = new Size(257, 20);
            this.cbCategory.TabIndex = 4;
            this.cbCategory.SelectedIndexChanged += this.cbCategory_SelectedIndexChanged;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(29, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "分类";
            this.elementNUmber.AutoSize = true;
            this.elementNUmber.BackColor = Color.Transparent;
            this.elementNUmber.ForeColor = Color.Gray;
            this.elementNUmber.Location = new Point(521, 25);
            this.elementNUmber.Name = "elementNUmber";
            this.elementNUmber.Size = new Size(11, 12);
            this.elementNUmber.TabIndex = 96;
            this.elementNUmber.Text = "-";
            this.timer1.Interval = 500;
            this.timer1.Tick += this.timer1_Tick;
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Gray;
            this.label2.Location = new Point(378, 25);
            this.label2.Name = "label2";
            this.label2.Size = new Size(125, 12);
            this.label2.TabIndex = 97;
            this.label2.Text = "所有构件信息如下：";
            this.btnExportExcel.FlatAppearance.BorderSize = 0;
            this.btnExportExcel.FlatAppearance.CheckedBackColor = Color.FromArgb(69, 168, 235);
            this.btnExportExcel.FlatAppearance.MouseDownBackColor = Color.FromArgb(42, 128, 193);
            this.btnExportExcel.FlatAppearance.MouseOverBackColor = Color.FromArgb(80, 175, 238);
            this.btnExportExcel.FlatStyle = FlatStyle.Flat;
            this.btnExportExcel.ForeColor = Color.White;
            this.btnExportExcel.Location = new Point(950, 16);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new Size(140, 32);
            this.btnExportExcel.TabIndex = 106;
            this.btnExportExcel.Text = "导出EXCEL表";
            this.btnExportExcel.UseVisualStyleBackColor = true;
            this.btnExportExcel.Click += this.btnExportExcel_Click;
            this.ExcelSaveFileDialog1.Filter = "E|*.xlsx";
            this.ExcelSaveFileDialog1.SupportMultiDottedExtensions = true;
            this.ExcelSaveFileDialog1.Title = "请选择要导出的excel表格文件";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(1100, 414);
            base.Controls.Add(this.btnExportExcel);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.elementNUmber);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.cbCategory);
            base.Controls.Add(this.dgv);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MaximumSize = new Size(2000, 500);
            base.Name = "FormManage";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "替换信息专员";
            base.FormClosed += this.FormManage_FormClosed;
            base.Load += this.FormManage_Load;
            ((ISupportInitialize)this.dgv).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The list most recently passed to LoadCategoryData, in the same order as the grid rows.
        /// </summary>
        private List<Autodesk.Revit.DB.Element> elements;

        private UIDocument uidoc;

        private UIApplication uiapp;

        /// <summary>
        /// The same instance held by DoExecute and CancellEvent, so pending ids written by the
        /// handler are seen by the timer.
        /// </summary>
        private Data data;

        private IContainer components;

        private DataGridView dgv;

        private ComboBox cbCategory;

        private Label label1;

        private Label elementNUmber;

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread.
        /// </summary>
        private Timer timer1;

        private Label label2;
        private Button btnExportExcel;
        private SaveFileDialog ExcelSaveFileDialog1;

        private DataGridViewTextBoxColumn columnsErrorType;

        private DataGridViewTextBoxColumn columnElmentId;
        private DataGridViewTextBoxColumn columnlocation;

        private DataGridViewTextBoxColumn columnProblem;

    }
}
