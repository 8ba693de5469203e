using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Paints clash results into the result grids: from a clash check, or from an Excel file that an
    /// earlier export wrote.
    /// </summary>
    class BLLPaintGrid
    {
        private readonly UIHardGridForm hardgridForm;
        private readonly UISoftGridForm softgridForm;

        /// <summary>
        /// 硬碰撞结果表头
        /// </summary>
        public static readonly string[] HardHeaders = { "序号", "参考模型", "参考图元Id", "参考图元类型", "待测模型", "待测图元Id", "待测图元类型", "楼层", "轴网", "碰撞点", "问题描述" };
        /// <summary>
        /// 软碰撞结果表头: the hard one and the distance
        /// </summary>
        public static readonly string[] SoftHeaders = HardHeaders.Concat(new[] { "间距(mm)" }).ToArray();

        /// <summary>
        /// Paints into DTL.hardgrid and DTL.softgrid.
        /// </summary>
        public BLLPaintGrid()
        {
        }

        public BLLPaintGrid(UIHardGridForm hardgridForm)
        {
            this.hardgridForm = hardgridForm;
        }

        public BLLPaintGrid(UISoftGridForm softgridForm)
        {
            this.softgridForm = softgridForm;
        }

        /// <summary>
        /// 读取Excel到硬碰撞表格
        /// </summary>
        public void HardGrid_DataGridView_FileOk(string path)
        {
            ReadExcel(path, hardgridForm.grid);
        }

        /// <summary>
        /// 读取Excel到软碰撞表格
        /// </summary>
        public void SoftGrid_DataGridView_FileOk(string path)
        {
            ReadExcel(path, softgridForm.grid);
        }

        /// <summary>
        /// The first sheet's first row gives the columns, each further row a grid row. A workbook
        /// with no sheet leaves the grid empty.
        /// </summary>
        private static void ReadExcel(string path, SourceGrid.Grid grid)
        {
            grid.Rows.Clear();
            grid.Columns.Clear();
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(path)))
            {
                OfficeOpenXml.ExcelWorksheet sheet = package.Workbook.Worksheets.FirstOrDefault();
                if (sheet == null || sheet.Dimension == null)
                    return;
                int columns = sheet.Dimension.End.Column;
                for (int c = 1; c <= columns; c++)
                {
                    string header = sheet.Cells[1, c].Text;
                    grid.Columns.Add("c" + c, header);
                }
                for (int r = 2; r <= sheet.Dimension.End.Row; r++)
                {
                    grid.Rows.Add(Enumerable.Range(1, columns).Select(c => (object)sheet.Cells[r, c].Text).ToArray());
                }
            }
        }

        /// <summary>
        /// 绘制硬碰撞结果: one row per clash, numbered from 1; the count goes into the form's title,
        /// and the form is shown.
        /// </summary>
        public void PaintHardDetectGrid(List<CrashInfo> crashInfos, List<CrashJsonInfo> results, int count)
        {
            SourceGrid.Grid grid = hardgridForm != null ? hardgridForm.grid : DTL.hardgrid;
            Paint(grid, HardHeaders, results.Select((r, i) => Row(i, r).ToArray()), "硬碰撞结果", count);
        }

        /// <summary>
        /// 绘制软碰撞结果, as the hard ones, with the distance; elements is the list of elements
        /// found within the distance.
        /// </summary>
        public void PaintSoftDetectGrid(List<Autodesk.Revit.DB.Element> elements, List<CrashInfo> crashInfos, List<CrashJsonInfo> results, int count)
        {
            SourceGrid.Grid grid = softgridForm != null ? softgridForm.grid : DTL.softgrid;
            Paint(grid, SoftHeaders, results.Select((r, i) => Row(i, r).Concat(new[] { r.d }).ToArray()), "软碰撞结果", count);
        }

        private static IEnumerable<string> Row(int i, CrashJsonInfo r)
        {
            return new[] { (i + 1).ToString(), r.cDocName, r.cid, r.ctype, r.dDocName, r.did, r.dtype, r.level, r.grid, r.point, r.WTMS };
        }

        private static void Paint(SourceGrid.Grid grid, string[] headers, IEnumerable<string[]> rows, string title, int count)
        {
            grid.Rows.Clear();
            grid.Columns.Clear();
            for (int c = 0; c < headers.Length; c++)
            {
                grid.Columns.Add("c" + (c + 1), headers[c]);
            }
            foreach (string[] row in rows)
            {
                grid.Rows.Add(row.Cast<object>().ToArray());
            }
            Form form = grid.FindForm();
            if (form != null)
            {
                form.Text = title + " (" + count + ")";
                if (!form.Visible)
                    form.Show();
            }
        }
    }
}
