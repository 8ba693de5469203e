/*
 * Reads a table from a CAD import shown in a Revit view and holds it as a flat list of cells
 * addressed by row and column. The user box-selects the table, and the first CAD import not hidden
 * in the active view is asked for a table inside that box. That table is exported to an XML file,
 * which is parsed into cells. Merged cells are then split so that every covered position carries
 * the merged text. After that, GetCell, GetRow and GetCol find cells by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RevitAddInUtility;
using System.Xml.Linq;

using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TorroTix
{
    public partial class CADTable
    {
        //行
        public int RowCount { get; set; }
        //列
        public int ColCount { get; set; }
        //全部表格单元格
        public List<CADCell> TableCells { get; set; }

        public CADTable()
        {
            TableCells = new List<CADCell>();
        }
        //表格数据(框选获取)
        public static CADTable GetTableData(Autodesk.Revit.DB.View activeview)
        {
            Document doc = activeview.Document;

            UIDocument uidoc = new UIDocument(doc);
            Selection sel_ = uidoc.Selection;

            // The picked box's Min and Max corners are passed on as the two points that bound the
            // table.
            PickedBox pickedbox = sel_.PickBox(PickBoxStyle.Crossing, "\n选择表格：框选,从右至左");

            XYZ p1 = pickedbox.Min;
            XYZ p2 = pickedbox.Max;

            return GetTableData(p1, p2, activeview);
        }

        //表格数据(解析法 CadTable)
        public static CADTable GetTableData(XYZ p1, XYZ p2, Autodesk.Revit.DB.View activeview)
        {
            Document doc = activeview.Document;

            // Imports hidden in the document's active view are dropped; of the rest, only the
            // first in the list is searched for a table.
            Func<ImportInstance, bool> funcFilter = inst =>
            {
                if (inst.IsHidden(doc.ActiveView))
                    return false;

                return true;
            };

            IList<ImportInstance> insts = DocumentUtils.GetDetailCADInstances(activeview).Where(funcFilter).ToList();
            //没有CAD导入
            if (insts.Count == 0)
                return null;

            ImportInstance inst = insts[0];
            XYZ pInst = (inst.Location as LocationPoint).Point;
            // The active work plane's rotation angle is passed to the table export as a rotation
            // about the Z axis by its negative.
            double dAngle = HelixTool.GetActiveWPPlain(doc.ActiveView).RotAngle;

            LinkedDwgHelper cadhelper = new LinkedDwgHelper(doc);

            //获取cad表格ID
            string strTableID = cadhelper.GetTableID(inst, p1, p2);
            // An empty table ID means no table lies in the box; the user is told, and null is
            // returned, as on every other failure here.
            if (strTableID == "")
            {
                TaskDialog.Show("提示", "未找到表格");
                return null;
            }
            //把cad表格导出到xml
            List<XYZ> listP = new List<XYZ>() { p1, p2 };
            string strFile = cadhelper.ExportCADFile(inst, FilePathMapType.Local, false);

            //导出错误(没有生成文件)
            if (string.IsNullOrEmpty(strFile))
                return null;

            //导出内容为:表格部分的图元
            string strXmlFile = cadhelper.ExportCADTable(strFile, strTableID, listP, Transform.CreateRotation(XYZ.BasisZ, -dAngle));

            XDocument doc1 = cadhelper.OpenXMLDoc(strXmlFile);

            //文件打开失败
            if (doc1 == null)
                return null;

            XElement root = doc1.Root;
            XAttribute att = root.Attributes("CHECK").FirstOrDefault();
            string strCheckMessage = att.Value;
            CGLSReaderWrap reader = new CGLSReaderWrap(doc1);

            string strDwgFile = reader.Attr("FILENAME");
            //表格
            CADTable table = new CADTable();
            CADCell cell = null;

            // Every ACAD_TABLE item writes into the same CADTable, so with several tables the row
            // and column counts come from the last one.
            var AllTables = root.Elements("ITEM")
                                .Where(x => x.Attr("NAME") == "ACAD_TABLE");

            foreach (var tablenode in AllTables)
            {
                table.RowCount = tablenode.Attr("ROWS").ConvertToInt();
                table.ColCount = tablenode.Attr("COLS").ConvertToInt();

                var datanode = tablenode.Elements("ITEM")
                                  .Where(x => x.Attr("NAME") == "ACAD_TABLE_DATA_COLS")
                                  .FirstOrDefault();
                int rowindex = 0, colindex = 0;
                //确定每个单元格行列对应值
                foreach (var colnode in datanode.Elements("ITEM")
                                              .Where(x => x.Attr("NAME") == "ACAD_TABLE_DATA_COL"))
                {
                    rowindex = 0;
                    foreach (var cellnode in colnode.Elements("ITEM")
                                                    .Where(x => x.Attr("NAME") == "ACAD_TABLE_CELL"))
                    {
                        cell = new CADCell();

                        cell.RowIndex = rowindex;
                        cell.ColIndex = colindex;
                        cell.RowSpan = cellnode.Attr("SPAN_ROWS").ConvertToInt();
                        cell.ColSpan = cellnode.Attr("SPAN_COLS").ConvertToInt();
                        cell.Text = cellnode.Attr("TEXT");

                        table.TableCells.Add(cell);

                        rowindex += cell.RowSpan;
                    }

                    colindex += 1;
                }
            }

            table.SplitMergeCells();

            return table;
        }

        //得到指定位置的单元格
        public CADCell GetCell(int rowindex, int colindex)
        {
            // A position without a cell yields a new CADCell with null Text instead of null; that
            // cell is not added to TableCells.
            CADCell cell = TableCells.Where(c => c.RowIndex == rowindex && c.ColIndex == colindex).FirstOrDefault();

            if (cell == null)
                cell = new CADCell();

            return cell;
        }

        //得到某行的全部单元格
        public List<CADCell> GetRow(int rowindex)
        {
            // Before SplitMergeCells has run, a merged cell appears only at its top-left position.
            var lst = TableCells.Where(c => c.RowIndex == rowindex).OrderBy(c => c.ColIndex).ToList();

            return lst;
        }

        //得到某列的全部单元格
        public List<CADCell> GetCol(int colindex)
        {
            var lst = TableCells.Where(c => c.ColIndex == colindex).OrderBy(c => c.RowIndex).ToList();

            return lst;
        }

        //对合并的单元格进行拆分(拆分后的每个单元格都使用原合并单元格的内容)
        public void SplitMergeCells()
        {
            //先列
            int cols = this.ColCount;
            // Columns are done first, then rows; existing cells only have Text changed, not the
            // spans. A cell with span n copies its text onto the n-1 positions it covers, adding
            // a cell where none exists.
            for (int i = 0; i < cols; i++)
            {
                // Example: a cell at row 1, column 0 with RowSpan 3 writes its text to rows 2 and
                // 3 of column 0. It passes its ColSpan, so any newly made cell spans the same
                // columns, and the row pass below then widens it.
                var lst = this.GetCol(i);
                string strText = "";
                for (int j = 0; j < lst.Count; j++)
                {
                    CADCell cell = lst[j];

                    if (cell.RowSpan == 1)
                        continue;

                    strText = cell.Text;

                    for (int m = 1; m < cell.RowSpan; m++)
                    {
                        FillCell(cell.RowIndex + m, cell.ColIndex, strText, cell.ColSpan);
                    }
                }
            }


            //再行
            int rows = this.RowCount;
            // The row pass also sees cells made by the column pass. So a 2 by 2 merged block at
            // (0,0) ends with its text at all four positions. Cells made here get ColSpan 1 and
            // are not widened again.
            for (int i = 0; i < rows; i++)
            {
                var lst = this.GetRow(i);
                string strText = "";
                for (int j = 0; j < lst.Count; j++)
                {
                    CADCell cell = lst[j];

                    if (cell.ColSpan == 1)
                        continue;

                    strText = cell.Text;

                    for (int m = 1; m < cell.ColSpan; m++)
                    {
                        FillCell(cell.RowIndex, cell.ColIndex + m, strText, 1);
                    }
                }
            }
        }

        //填充合并单元格覆盖的位置
        private void FillCell(int rowindex, int colindex, string strText, int colspan)
        {
            // An existing cell keeps its spans and only has its Text overwritten; a missing one is
            // added with RowSpan 1 and the given column span.
            CADCell target = TableCells.Where(c => c.RowIndex == rowindex && c.ColIndex == colindex).FirstOrDefault();

            if (target == null)
            {
                target = new CADCell();
                target.RowIndex = rowindex;
                target.ColIndex = colindex;
                target.RowSpan = 1;
                target.ColSpan = colspan;
                TableCells.Add(target);
            }

            target.Text = strText;
        }
    }
}
