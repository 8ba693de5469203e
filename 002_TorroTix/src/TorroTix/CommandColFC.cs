/*
 * Opens a modeless FormFoundation window built with type -1, after trial, edition and registration
 * checks. Any open form with a fixed Name is closed before the new form is shown. There is no
 * event wrapper, so the close handler only unhooks itself.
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
    public class CommandColFC : IExternalCommand
    {
        /// <summary>
        /// Static field holding the latest form from any instance; frm_FormClosed detaches from it.
        /// </summary>
        private static FormFoundation m_frm;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit order means the prompt appears only outside Dynamo, unlicensed and in
            // a project document; Cancel still returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Passes under Dynamo or when -1 or -39 passes. CommonFoundation maps type -1 to -39
            // as well.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset,-39))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Registration failure exits with Succeeded before the form search.
            License l = new License(commandData.Application);
            if (!l.Register(mset))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            try
            {
                try
                {
                    FormCollection formCollection = System.Windows.Forms.Application.OpenForms;
                    // The ArrayList snapshot keeps the loop valid while Close removes forms from
                    // OpenForms.
                    foreach (Form frm in new System.Collections.ArrayList(formCollection))
                    {
                        if (frm.Name == "构造柱、框架柱一次结果")
                        {
                            frm.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // This message match is the only exception that returns Cancelled silently.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Any other exception is written to ErrorLog and shown with its message;
                    // Cancelled is returned.
                    ErrorLog.Write(ex);
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            // Type -1 matches the -39 check above, following the CommonFoundation switch.
            m_frm = new FormFoundation(commandData.Application, -1);
            m_frm.FormClosed += frm_FormClosed;

            // Show does not block, so Succeeded is returned with the form still open.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // With no wrapper to dispose, closing only removes this handler.
                m_frm.FormClosed -= frm_FormClosed;
            }
        }
    }
}
