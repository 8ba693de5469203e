using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RenroNor {
    /// <summary>
    /// The documents and levels that the clear-height check works on.
    /// </summary>
    public partial class myFunctions {

        public myFunctions() {
        }

        public myFunctions(UIDocument uidoc, Document doc, Autodesk.Revit.ApplicationServices.Application app) {
            m_uidoc = uidoc;
            m_doc = doc;
            this.uidoc = uidoc;
            this.doc = doc;
        }

        /// <summary>
        /// The given document first, then, when links are wanted, the loaded documents of its link instances, each once.
        /// </summary>
        public IList<Document> getOpendDocuments(Document doc, bool withLinks) {
            List<Document> result = new List<Document> { doc };
            if (withLinks) {
                foreach (RevitLinkInstance link in new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance))) {
                    Document linkDoc = link.GetLinkDocument();
                    if (linkDoc != null && !result.Contains(linkDoc)) {
                        result.Add(linkDoc);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The documents to work on. One document is taken as it is; from several the user ticks them in a list,
        /// all ticked at first when they were opened for this run. Cancel gives none.
        /// </summary>
        public ObservableCollection<BRIRODORDocument> selectDocuments(UIDocument uidoc, IList<Document> docs, bool wasOpened) {
            ObservableCollection<BRIRODORDocument> result = new ObservableCollection<BRIRODORDocument>();
            if (docs.Count == 1) {
                result.Add(new BRIRODORDocument(docs[0]) { IsSelected = true });
                return result;
            }
            using (Form form = new Form { Text = "选择文档", Width = 480, Height = 360, StartPosition = FormStartPosition.CenterScreen }) {
                CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (Document d in docs) {
                    list.Items.Add(d.Title, wasOpened);
                }
                Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK) {
                    return result;
                }
                foreach (int index in list.CheckedIndices) {
                    result.Add(new BRIRODORDocument(docs[index]) { IsSelected = true });
                }
            }
            return result;
        }

        /// <summary>
        /// The Revit documents of the selected entries.
        /// </summary>
        public IList<Document> ToModelDocuments(ObservableCollection<BRIRODORDocument> documents) {
            return documents.Where(d => d.IsSelected).Select(d => d.Document).ToList();
        }

        /// <summary>
        /// Closes, unsaved, every document but the one at the given path (the active one).
        /// </summary>
        public void closeDocument(IList<Document> docs, string keepPath) {
            foreach (Document d in docs) {
                if (d.PathName != keepPath) {
                    d.Close(false);
                }
            }
        }

        /// <summary>
        /// The document's levels, lowest first.
        /// </summary>
        public IList<Level> GetLevels(Document doc) {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
        }

        public static class ExcelExport {
            /// <summary>
            /// Splits a comma-separated setting into its entries: "1-3000----F2,1-6000----F3" gives two.
            /// </summary>
            public static List<string> stringToList(string text) {
                return text.Split(',').ToList();
            }
        }
    }
}
