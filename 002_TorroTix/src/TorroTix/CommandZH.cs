/*
 * Opens a modeless FormFoundation window built with type -3, after trial, edition and registration
 * checks. Before the new form is shown, any open form with a fixed Name is closed. No event
 * wrapper is kept, so the close handler only removes itself.
 */
namespace TorroTix
{
    using System;
    using System.Security;
    using System.Windows.Forms;
    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using BIM.Net.Win32API;
    using BRIRODOR.BaseImpl;
    using BRIRODORRevit;

    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandZH : IExternalCommand
    {
        /// <summary>
        /// Static, so the last form from any instance is what frm_FormClosed detaches from.
        /// </summary>
        private static FormFoundation m_frm;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The prompt appears only outside Dynamo, without IsActiveRevit and outside family
            // documents; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Passes under Dynamo or when -1 or -38 passes. CommonFoundation maps type -3 to this
            // same -38.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset,-38))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // A false registration result exits with Succeeded before the form search.
            License l = new License(commandData.Application);
            if (!l.Register(mset))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            try
            {
                try
                {
                    FormCollection formCollection = System.Windows.Forms.Application.OpenForms;
                    // The ArrayList snapshot keeps the loop valid while Close removes forms.
                    foreach (Form frm in new System.Collections.ArrayList(formCollection))
                    {
                        if (frm.Name == "独立基础配筋一次结果")
                        {
                            frm.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled without logging.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // No wrapper exists here, so ErrorLog alone records the failure before the
                    // dialog.
                    ErrorLog.Write(ex);
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            // Type -3 pairs with the -38 edition check above, as in the CommonFoundation switch.
            m_frm = new FormFoundation(commandData.Application, -3);
            m_frm.FormClosed += frm_FormClosed;

            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Closing only removes this handler from the form in m_frm; nothing is disposed.
                m_frm.FormClosed -= frm_FormClosed;
            }
        }
    }
}
