/*
 * Revit command that links a DWG file into a plan view after a licence check. It gathers every
 * ViewPlan in the document and shows FormModifyLinkDwg in add mode with that list. If the user
 * confirms with OK, it links the chosen file into the plan view named on the form, or into the
 * active view, within one transaction. Unlike the other commands here, a failed licence check
 * returns Failed.
 */
#region Namespaces
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using BRIRODORRevit;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
using System.Security.Policy;
#endregion

namespace TorroTix
{
    /// <summary>
    /// Manual transaction mode is why the Link call below needs a transaction that this command
    /// opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandLinkDwg : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            Autodesk.Revit.ApplicationServices.Application up = commandData.Application.Application;
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            DllTool dllTool = GlbConstants.dllTool;
            bool b = dllTool.CheckLicense(doc, "24.0.10.326.86.2205.803", "王建国");
            if (b == false)
            {
                // Failed lets Revit report the denied licence, whereas the other commands end
                // quietly with Succeeded.
                return Result.Failed;
            }
            Autodesk.Revit.UI.Result rvResult = Autodesk.Revit.UI.Result.Failed;

            // 选择 dwg 文件和楼层，链接到该楼层的平面视图（没有同名视图时为当前视图）。
            List<View> planViews = new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<View>().ToList();
            using (FormModifyLinkDwg frm = new FormModifyLinkDwg())
            {
                frm.PlanViewList = planViews;
                // IsAdd set to true puts the shared form in add mode.
                frm.IsAdd = true;
                // Any result other than OK, such as closing the dialog, links nothing.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Matching is by exact name; if several plan views share the name, the first
                    // one collected is used.
                    View view = planViews.FirstOrDefault(v => v.Name == frm.PlanViewName) ?? doc.ActiveView;
                    using (Transaction trans = new Transaction(doc, "链接CAD"))
                    {
                        trans.Start();
                        ElementId linkId;
                        // ThisViewOnly makes the linked drawing appear only in the chosen view.
                        doc.Link(frm.DwgFilePath, new DWGImportOptions { ThisViewOnly = true }, view, out linkId);
                        // If Link throws, Commit is skipped and disposing the Transaction rolls
                        // the change back.
                        trans.Commit();
                    }
                }
            }

            // Once the check passes, the command always returns Succeeded, whether or not a drawing
            // was linked.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
