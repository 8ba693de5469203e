/*
 * Opens a modeless FormFoundation window built with type -2, after trial, edition and registration
 * checks. Before the new form is shown, any open form with a fixed Name is closed. The class keeps
 * no event wrapper, so closing the form only detaches the FormClosed handler.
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
    public class CommandCT : IExternalCommand
    {
        /// <summary>
        /// Static, so the last form opened by any instance of this command is what frm_FormClosed
        /// unhooks from.
        /// </summary>
        private static FormFoundation m_frm;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The OK/Cancel prompt appears only outside Dynamo, without an active Revit license
            // and outside family documents; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Succeeds under Dynamo or when -1 or -37 passes. CommonFoundation maps type -2 to
            // this same -37.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset,-37))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // License registration runs last of the checks; if it fails, the command stops with
            // Succeeded.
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
                    // The array is sized from Count and filled by CopyTo, so closing forms inside
                    // the loop cannot disturb the iteration.
                    Form[] openForms = new Form[formCollection.Count];
                    ((System.Collections.ICollection)formCollection).CopyTo(openForms, 0);
                    foreach (Form frm in openForms)
                    {
                        if (frm.Name == "条形基础配筋一次结果")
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
                    // This class has no wrapper, so ErrorLog is the only record of the failure.
                    ErrorLog.Write(ex);
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            // Type -2 here pairs with the -37 check above, matching the CommonFoundation switch.
            m_frm = new FormFoundation(commandData.Application, -2);
            m_frm.FormClosed += frm_FormClosed;

            // Non-modal Show returns immediately, so the command ends while the form stays up.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Nothing is disposed on close; only this handler is removed from the form in
                // m_frm.
                m_frm.FormClosed -= frm_FormClosed;
            }
        }
    }
}
