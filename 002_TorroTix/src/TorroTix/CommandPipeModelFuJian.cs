/*
 * Revit command that opens the pipe accessory dialog after a licence check. Execute checks the
 * licence for the active document through GlbConstants.dllTool and closes one open form named
 * "frmPipeFujian". It then shows a new frmPipeFujian modally, holding the Revit application, until
 * the user closes it. frm_FormClosed works on the static m_frm rather than that local dialog.
 * Through ExecuteStandBy on m_modelLessEvent it calls RefreshLB and shows m_frm again when an
 * export-plan flag is set.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using BRIRODORRevit;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
#endregion

namespace TorroTix
{
    /// <summary>
    /// Revit starts no transaction for a manual-mode command; the dialog code must open its own.
    /// </summary>
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandPipeModelFuJian : IExternalCommand
    {
        private static FormPipeFujian m_frm;
        private ModalLessEventWrap m_modelLessEvent;

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            #region 许可认证
            Autodesk.Revit.ApplicationServices.Application up = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            DllTool dllTool = GlbConstants.dllTool;
            bool b = dllTool.CheckLicense(doc, "24.0.10.326.86.2205.704", "王建国");
            if (b == false)
            {
                // No licence means an early, silent Succeeded with no dialog.
                return Result.Succeeded;
            }
            #endregion 

            FormCollection forms = System.Windows.Forms.Application.OpenForms;
            foreach (Form f in forms)
            {
                if (f.Name == "frmPipeFujian")
                {
                    // Only one form is closed; breaking at once avoids enumerating OpenForms again
                    // after the close has changed it.
                    f.Close();
                    break;
                }
            }
            using (frmPipeFujian frm = new frmPipeFujian())
            {
                frm.UpApplication = up;
                // Execute waits here for the modal dialog; the form is disposed when the using
                // block ends.
                frm.ShowDialog();
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.m_modelLessEvent.ExecuteStandBy(delegate (UIApplication app)
            {
                if (m_frm.ShowExportPlanMessage || m_frm.ExportPlan)
                {
                    m_frm.RefreshLB();
                    try
                    {
                        m_frm.Show();
                    }
                    catch
                    {
                        m_frm.Show();
                    }
                }
            });
        }
    }
}
