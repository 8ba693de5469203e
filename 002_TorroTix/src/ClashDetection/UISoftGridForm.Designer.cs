namespace ClashDetection
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    public partial class UISoftGridForm
    {
        /// <summary>
        /// The grid of the last soft grid form made is DTL.softgrid, where the soft clash check
        /// paints its results; a double click on a row shows its pair (BLLRowSoftSelectEventElement).
        /// </summary>
        public UISoftGridForm()
        {
            InitializeComponent();
            DTL.softgrid = this.grid;
            this.ClickGrid = new BLLRowSoftSelectEventElement(this);
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void softoutput_Click(object sender, EventArgs e)
        {
            this.ExcelSaveFileDialog.Tag = null;
            this.ExcelSaveFileDialog.ShowDialog();
        }

        /// <summary>
        /// 报告: the export with a second sheet "Report" that holds the report options
        /// (DtlOptions) and the number of clashes.
        /// </summary>
        private void softoutreport_Click(object sender, EventArgs e)
        {
            this.ExcelSaveFileDialog.Tag = "Report";
            this.ExcelSaveFileDialog.ShowDialog();
        }

        private void ExcelSaveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            ExportExcel(this.ExcelSaveFileDialog.FileName, this.ExcelSaveFileDialog.Tag != null);
        }

        /// <summary>
        /// Writes the grid, header row first, to the sheet "Grid1" of a new workbook, and with
        /// report the sheet "Report"; an existing file is replaced.
        /// </summary>
        public void ExportExcel(string path, bool report)
        {
            if (File.Exists(path))
                File.Delete(path);
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(path)))
            {
                OfficeOpenXml.ExcelWorksheet sheet = package.Workbook.Worksheets.Add("Grid1");
                for (int c = 0; c < this.grid.Columns.Count; c++)
                {
                    sheet.Cells[1, c + 1].Value = this.grid.Columns[c].HeaderText;
                    for (int r = 0; r < this.grid.Rows.Count; r++)
                    {
                        sheet.Cells[r + 2, c + 1].Value = this.grid.Rows[r].Cells[c].Value?.ToString();
                    }
                }
                if (report)
                {
                    OfficeOpenXml.ExcelWorksheet reportSheet = package.Workbook.Worksheets.Add("Report");
                    string[,] lines =
                    {
                        { "项目名称", DtlOptions.ProjectName }, { "检测人", DtlOptions.PeopleName }, { "检测文件", DtlOptions.FileName },
                        { "检测时间", DtlOptions.DateStr }, { "软碰撞间距(mm)", DTL.softDetectRange }, { "碰撞数量", this.grid.Rows.Count.ToString() }
                    };
                    for (int i = 0; i < lines.GetLength(0); i++)
                    {
                        reportSheet.Cells[i + 1, 1].Value = lines[i, 0];
                        reportSheet.Cells[i + 1, 2].Value = lines[i, 1];
                    }
                }
                package.Save();
            }
        }

        /// <summary>
        /// 删除所选行
        /// </summary>
        private void DeleteRow_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in this.grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).ToList())
            {
                this.grid.Rows.Remove(row);
            }
        }

        /// <summary>
        /// 刷新: runs the soft clash check again through its external event.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.SoftCrashEvetn?.Raise();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            DTL.ifHide = this.checkBox1.Checked;
        }

        private void cb_box_CheckedChanged(object sender, EventArgs e)
        {
            DTL.ifBox = this.cb_box.Checked;
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            DTL.ifSelect = this.checkBox2.Checked;
        }

        private void cb_saveResult_CheckedChanged(object sender, EventArgs e)
        {
            DTL.ifExcel = this.cb_saveResult.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid = new SourceGrid.Grid();
            this.SoftReport = new CalreRen.UI.GroupBoxRound();
            this.softoutput = new System.Windows.Forms.Button();
            this.softoutreport = new System.Windows.Forms.Button();
            this.ExcelSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DeleteRow = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.cb_box = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.cb_saveResult = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SoftReport.SuspendLayout();
            this.SuspendLayout();
            //
            // grid
            //
            this.grid.AllowUserToAddRows = false;
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Location = new System.Drawing.Point(12, 12);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(760, 380);
            this.grid.TabIndex = 0;
            //
            // SoftReport
            //
            this.SoftReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SoftReport.Controls.Add(this.checkBox1);
            this.SoftReport.Controls.Add(this.cb_box);
            this.SoftReport.Controls.Add(this.checkBox2);
            this.SoftReport.Controls.Add(this.cb_saveResult);
            this.SoftReport.Controls.Add(this.buttonRefresh);
            this.SoftReport.Controls.Add(this.DeleteRow);
            this.SoftReport.Controls.Add(this.softoutput);
            this.SoftReport.Controls.Add(this.softoutreport);
            this.SoftReport.Location = new System.Drawing.Point(12, 398);
            this.SoftReport.Name = "SoftReport";
            this.SoftReport.Size = new System.Drawing.Size(760, 50);
            this.SoftReport.TabIndex = 1;
            this.SoftReport.TabStop = false;
            this.SoftReport.Text = "软碰撞结果";
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(10, 20);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "隔离显示";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            //
            // cb_box
            //
            this.cb_box.AutoSize = true;
            this.cb_box.Location = new System.Drawing.Point(100, 20);
            this.cb_box.Name = "cb_box";
            this.cb_box.Text = "外包框";
            this.cb_box.CheckedChanged += new System.EventHandler(this.cb_box_CheckedChanged);
            //
            // checkBox2
            //
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(180, 20);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "选中图元";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            //
            // cb_saveResult
            //
            this.cb_saveResult.AutoSize = true;
            this.cb_saveResult.Location = new System.Drawing.Point(270, 20);
            this.cb_saveResult.Name = "cb_saveResult";
            this.cb_saveResult.Text = "导出结果报告";
            this.cb_saveResult.CheckedChanged += new System.EventHandler(this.cb_saveResult_CheckedChanged);
            //
            // buttonRefresh
            //
            this.buttonRefresh.Location = new System.Drawing.Point(400, 16);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(80, 25);
            this.buttonRefresh.Text = "刷新";
            this.toolTip1.SetToolTip(this.buttonRefresh, "重新检测");
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            //
            // DeleteRow
            //
            this.DeleteRow.Location = new System.Drawing.Point(490, 16);
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Size = new System.Drawing.Size(80, 25);
            this.DeleteRow.Text = "删除行";
            this.DeleteRow.Click += new System.EventHandler(this.DeleteRow_Click);
            //
            // softoutput
            //
            this.softoutput.Location = new System.Drawing.Point(580, 16);
            this.softoutput.Name = "softoutput";
            this.softoutput.Size = new System.Drawing.Size(80, 25);
            this.softoutput.Text = "导出";
            this.softoutput.Click += new System.EventHandler(this.softoutput_Click);
            //
            // softoutreport
            //
            this.softoutreport.Location = new System.Drawing.Point(670, 16);
            this.softoutreport.Name = "softoutreport";
            this.softoutreport.Size = new System.Drawing.Size(80, 25);
            this.softoutreport.Text = "报告";
            this.softoutreport.Click += new System.EventHandler(this.softoutreport_Click);
            //
            // ExcelSaveFileDialog
            //
            this.ExcelSaveFileDialog.Filter = "Excel文件|*.xlsx";
            this.ExcelSaveFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.ExcelSaveFileDialog_FileOk);
            //
            // UISoftGridForm
            //
            this.ClientSize = new System.Drawing.Size(784, 460);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.SoftReport);
            this.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "UISoftGridForm";
            this.Text = "软碰撞结果";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.SoftReport.ResumeLayout(false);
            this.SoftReport.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
