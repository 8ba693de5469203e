/*
 * Writes the clear-height results into a new Word document with the Open XML SDK. It adds five
 * heading paragraphs, then a bordered table with a header row and one row per EleInfo, grouped in
 * the map's order under the element named by each key. The Paragraph and Row helpers build all the
 * text, so each cell holds exactly one paragraph.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace NetHeightAnalysis
{
    /// <summary>
    /// Writes the clear-height report as the Word file path\docName.docx: the model, checker,
    /// date and required height, then one table row per analysed element, floor by floor.
    /// </summary>
    public class TransLetGround
    {
        public void transLet(string path, string docName, Dictionary<ElementId, List<EleInfo>> map, double useHeight, string checker, Document doc)
        {
            string file = Path.Combine(path, docName + ".docx");
            // Disposing the package at the end of the using block writes it to disk, so the file
            // is only complete after the block ends.
            using (WordprocessingDocument word = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = word.AddMainDocumentPart();
                W.Body body = new W.Body();
                body.Append(Paragraph(docName));
                body.Append(Paragraph("模型:" + doc.Title));
                body.Append(Paragraph("复核人:" + checker));
                body.Append(Paragraph("日期:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm")));
                // The double is printed as is; for example, 2.5 gives "复核高度:2.5m".
                body.Append(Paragraph("复核高度:" + useHeight + "m"));

                // Border Size is in eighths of a point, so 4 gives half-point lines. Outer and
                // inside borders are all set, so every cell is ruled.
                W.Table table = new W.Table(new W.TableProperties(new W.TableBorders(
                    new W.TopBorder() { Val = W.BorderValues.Single, Size = 4 },
                    new W.BottomBorder() { Val = W.BorderValues.Single, Size = 4 },
                    new W.LeftBorder() { Val = W.BorderValues.Single, Size = 4 },
                    new W.RightBorder() { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideHorizontalBorder() { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideVerticalBorder() { Val = W.BorderValues.Single, Size = 4 })));
                // Each data row below must supply the same six cells in this order.
                table.Append(Row("楼板", "构件", "类别", "高度(m)", "需提升(m)", "轴网"));
                foreach (KeyValuePair<ElementId, List<EleInfo>> kv in map)
                {
                    // A key that no longer resolves in this document leaves the first column empty
                    // instead of failing.
                    Element floor = doc.GetElement(kv.Key);
                    foreach (EleInfo info in kv.Value)
                    {
                        // The stored element is preferred. An id that this document does not hold
                        // falls back to the stored name and a blank category.
                        Element ele = info.Ele ?? doc.GetElement(info.Id);
                        // Heights use ToString, so the decimal separator follows the current
                        // culture. A null grid name becomes "".
                        table.Append(Row(floor == null ? "" : floor.Name,
                            ele == null ? info.Name : ele.Name,
                            ele == null || ele.Category == null ? "" : ele.Category.Name,
                            info.EleHeight.ToString(), info.MoveHeight.ToString(), info.EleGrid ?? ""));
                    }
                }
                body.Append(table);
                // The body must be attached to the main part before Save writes that part's XML.
                main.Document = new W.Document(body);
                main.Document.Save();
            }
        }

        private static W.Paragraph Paragraph(string text)
        {
            return new W.Paragraph(new W.Run(new W.Text(text ?? "")));
        }

        private static W.TableRow Row(params string[] cells)
        {
            // Each string becomes a cell wrapping one paragraph, as Word requires every cell to
            // contain a paragraph.
            return new W.TableRow(cells.Select(c => new W.TableCell(Paragraph(c))));
        }
    }
}
