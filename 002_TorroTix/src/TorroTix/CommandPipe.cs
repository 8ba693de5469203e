/*
 * Opens a modeless FormPipeSystem window from a Revit external command after trial, edition and
 * registration checks. Any open form with a fixed Name is closed before the replacement is built.
 * A ModalLessEventWrap is created around the new form, started before Show and disposed in
 * frm_FormClosed.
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

    /// <summary>
    /// 喷淋与消火栓
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandPipe : IExternalCommand
    {
        /// <summary>
        /// Static field shared across instances; each successful Execute replaces it.
        /// </summary>
        private static FormPipeSystem m_frm;
        /// <summary>
        /// Instance wrapper; null before setup and after frm_FormClosed.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandPipe()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit order: the prompt only appears outside Dynamo, unlicensed and on a
            // project document; Cancel still yields Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Passes under Dynamo or when -1 or -24 passes; -24 is only tried after -1 fails.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset, -24))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Registration failure ends the command with Succeeded before touching any form.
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
                    // Copying the form list first keeps the foreach valid while forms close.
                    foreach (Form frommTable in new System.Collections.ArrayList(formCollection))
                    {
                        if (frommTable.Name == "生成喷淋管道与消火栓管道")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled without a log or dialog.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Wrapper logging needs a wrapper left by an earlier run on this instance and
                    // a true CanLog.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandPipe.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // Failures in the close loop are recorded, shown with their message, and
                    // returned as Cancelled.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormPipeSystem(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // The wrapper's Execute receives the Application object and runs before Show.
            m_modelLessEvent.Execute(uiapp);
            
            // Show is non-modal, so the command returns while the form stays open.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Unhooks from the current m_frm, then disposes and clears the wrapper.
                m_frm.FormClosed -= frm_FormClosed;
            }

            if (m_modelLessEvent != null)
            {
                m_modelLessEvent.Dispose();
                m_modelLessEvent = null;
            }
        }
    }
}
