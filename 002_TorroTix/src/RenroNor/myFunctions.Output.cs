using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using OfficeOpenXml;

namespace RenroNor {
    /// <summary>
    /// What a clear-height run leaves in the model and on disk: text fonts, its views, the Excel list.
    /// </summary>
    public partial class myFunctions {

        /// <summary>
        /// The clear-height texts' fonts: the red size texts (G-ANNO-FRMG-TEXT-REDS) read in plan take the XY font,
        /// the green elevation texts (G-ANNO-FRMG-TEXT-GRNL) the Z font. Nothing changes when no element was worked on.
        /// </summary>
        public void setElementFontType(Document doc, Dictionary<Document, IList<ElementId>> docToIds, string fontXY, string fontZ) {
            if (!docToIds.Values.Any(ids => ids.Count > 0)) {
                return;
            }
            foreach (ModelText text in new FilteredElementCollector(doc).OfClass(typeof(ModelText)).Cast<ModelText>()) {
                Element type = doc.GetElement(text.GetTypeId());
                if (type == null) {
                    continue;
                }
                if (type.Name.Contains("G-ANNO-FRMG-TEXT-REDS")) {
                    type.get_Parameter(BuiltInParameter.TEXT_FONT).Set(fontXY);
                }
                else if (type.Name.Contains("G-ANNO-FRMG-TEXT-GRNL")) {
                    type.get_Parameter(BuiltInParameter.TEXT_FONT).Set(fontZ);
                }
            }
        }

        /// <summary>
        /// Deletes the run's 3D view (m_cView3D) when it is still in the document.
        /// </summary>
        public void DeleteView(Document doc) {
            if (m_cView3D != null && m_cView3D.IsValidObject && m_cView3D.Document == doc && doc.ActiveView != m_cView3D) {
                doc.Delete(m_cView3D.Id);
                m_cView3D = null;
            }
        }

        /// <summary>
        /// Deletes the views that runs leave behind (named "BeamClear…"), except the active one.
        /// </summary>
        public void removeNotNeededViews(Document doc) {
            List<ElementId> ids = new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>()
                .Where(v => !v.IsTemplate && v.Name.StartsWith("BeamClear") && v != doc.ActiveView).Select(v => v.Id).ToList();
            if (ids.Count > 0) {
                doc.Delete(ids);
            }
        }

        /// <summary>
        /// One row per element with a value: key the element id, value "clear height,level name" (ExcelExport's list form).
        /// The three names head the sheet's columns in CreateExcel's order: id, value, level.
        /// </summary>
        public List<KeyValuePair<string, string>> GetBeamParameters(Dictionary<Document, IList<ElementId>> docToIds, string idName, string parameterName, string levelName) {
            List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>();
            rows.Add(new KeyValuePair<string, string>(idName, parameterName + "," + levelName));
            foreach (KeyValuePair<Document, IList<ElementId>> item in docToIds) {
                foreach (ElementId id in item.Value) {
                    Element e = item.Key.GetElement(id);
                    Parameter p = e?.LookupParameter(parameterName);
                    if (p == null || !p.HasValue) {
                        continue;
                    }
                    string value = p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
                    string level = (item.Key.GetElement(e.LevelId) as Level)?.Name ?? "";
                    rows.Add(new KeyValuePair<string, string>(id.IntegerValue.ToString(), value + "," + level));
                }
            }
            return rows;
        }

        /// <summary>
        /// Writes the rows to a new Excel file (sheet "ClearHeight"): the first row is the header; the rows of the
        /// error ids (offset of them) are left out and the ids are listed after the rows under "Error".
        /// </summary>
        public void CreateExcel(string path, List<KeyValuePair<string, string>> rows, int offset, List<string> errorIds) {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (File.Exists(path)) {
                File.Delete(path);
            }
            using (ExcelPackage package = new ExcelPackage(new FileInfo(path))) {
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add("ClearHeight");
                int r = 1;
                foreach (KeyValuePair<string, string> row in rows) {
                    if (errorIds.Contains(row.Key)) {
                        continue;
                    }
                    sheet.Cells[r, 1].Value = row.Key;
                    List<string> cells = ExcelExport.stringToList(row.Value);
                    for (int c = 0; c < cells.Count; c++) {
                        sheet.Cells[r, c + 2].Value = cells[c];
                    }
                    r++;
                }
                if (errorIds.Count > 0) {
                    sheet.Cells[r, 1].Value = "Error";
                    foreach (string id in errorIds) {
                        sheet.Cells[++r, 1].Value = id;
                    }
                }
                package.Save();
            }
        }
    }
}
