using System.Data;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using OfficeOpenXml;
using TorroTix;

namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 输出消防设计计算表（Excel）：设计负荷表与项目中的管支吊架数量，写在项目文件旁。
    /// </summary>
    public static class ExportPipeFireTable
    {
        public static string FileName(Document doc)
        {
            return Path.Combine(Path.GetDirectoryName(doc.PathName), Path.GetFileNameWithoutExtension(doc.PathName) + "_消防设计计算表.xlsx");
        }

        public static bool ExportExcel(Document doc)
        {
            DataTable table = StaticVariable.DACAccess.GetPipeFireTable();
            int count = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Count(f => GeneralClass.GetFamilySymbolsByCategory(doc, "CMJ_Sprinkler").Any(s => s.Id == f.Symbol.Id));
            using (ExcelPackage package = new ExcelPackage())
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("消防设计计算表");
                for (int c = 0; c < table.Columns.Count; c++)
                    sheet.Cells[1, c + 1].Value = table.Columns[c].ColumnName;
                for (int r = 0; r < table.Rows.Count; r++)
                    for (int c = 0; c < table.Columns.Count; c++)
                        sheet.Cells[r + 2, c + 1].Value = table.Rows[r][c];
                sheet.Cells[table.Rows.Count + 3, 1].Value = "管支吊架数量";
                sheet.Cells[table.Rows.Count + 3, 2].Value = count;
                package.SaveAs(new FileInfo(FileName(doc)));
            }
            return true;
        }
    }
}
