/*
 * Runs inside Revit's API context when the external event fires and processes each chosen file in
 * order. For each file it opens the document, counts families and DWG instances, gathers ids to
 * delete from the window's checkboxes, and deletes them in one transaction guarded by the failure
 * handler. It then optionally saves, closes the file, and appends a summary line to the window.
 * Counters and id lists are fields that are reset on each run or file.
 */
namespace BatchThinBody
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Events;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.UI;
    using BIM.Net.Win32API;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    internal partial class ThinbodyExcute : IExternalEventHandler
    {
        private ThinbodyData data;
        private int c1;

        private delegate void SetPos(int ipos, string vinfo);

        private List<string> fstr;
        private int familys;
        private int link;
        private int import;
        private List<ElementId> listDelIds;

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        public ThinbodyExcute(ThinbodyData data)
        {
            this.data = data;
        }

        /// <summary>
        /// 逐个打开所选文件：统计族、链接和导入的 DWG，按窗口中的选项删除未使用的族类型、链接的 DWG 和导入的 DWG，
        /// 需要时保存，关闭文件，并把结果写入窗口列表。
        /// </summary>
        public void Execute(UIApplication app)
        {
            fstr = new List<string>();
            c1 = 0;
            foreach (string file in data.AllFileName)
            {
                if (data.canStop)
                    break;
                // An exception from opening propagates out of Execute, so later files are not
                // processed.
                Document doc = app.Application.OpenDocumentFile(file);

                familys = new FilteredElementCollector(doc).OfClass(typeof(Family)).GetElementCount();
                List<ImportInstance> imports = new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().ToList();
                // For example, three import instances with one linked give link 1 and import 2.
                link = imports.Count(i => i.IsLinked);
                import = imports.Count(i => !i.IsLinked);

                listDelIds = new List<ElementId>();
                if (data.from.unused.Checked)
                {
                    // 没有实例使用的族类型
                    HashSet<ElementId> used = new HashSet<ElementId>(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Select(e => e.GetTypeId()));
                    // A type counts as used only if some family instance has it as its type; with
                    // types A, B and C and instances only of A, both B and C are queued.
                    listDelIds.AddRange(new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Where(e => !used.Contains(e.Id)).Select(e => e.Id));
                }
                if (data.from.linkdwg.Checked)
                    listDelIds.AddRange(imports.Where(i => i.IsLinked).Select(i => i.Id));
                if (data.from.Importdwg.Checked)
                    listDelIds.AddRange(imports.Where(i => !i.IsLinked).Select(i => i.Id));

                using (Transaction t = new Transaction(doc, "批量细化"))
                {
                    t.Start();
                    FailureHandlingOptions options = t.GetFailureHandlingOptions();
                    options.SetFailuresPreprocessor(new BeeFaceFailureHandler());
                    t.SetFailureHandlingOptions(options);
                    // If the handler rolls back, every deletion here is undone, while the report
                    // below still counts the ids that were queued.
                    doc.Delete(listDelIds);
                    t.Commit();
                }
                if (data.save)
                    doc.Save();
                // Closing without saving discards the deletions unless data.save triggered Save
                // above.
                doc.Close(false);

                c1++;
                string info = Path.GetFileName(file) + "：族 " + familys + "，链接 " + link + "，导入 " + import + "，删除 " + listDelIds.Count;
                fstr.Add(info);
                SetPos setPos = (ipos, vinfo) =>
                {
                    data.from.Increment(ipos.ToString());
                    data.from.listBox.Items.Add(vinfo);
                };
                // c1 is already incremented, so the first file reports position 1.
                setPos(c1, info);
            }
        }

        public string GetName()
        {
            return "批量细化";
        }
    }
}
