/*
 * Opens a modeless FormText window from a Revit external command after trial, edition and
 * registration checks. Any already open form with a fixed Name is closed first, so only the new
 * one remains. The form is paired with a ModalLessEventWrap whose lifetime ends in frm_FormClosed,
 * and every early exit from a failed check returns Succeeded instead of an error.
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
    /// 管道水管文字
    /// </summary>
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandBatchText : IExternalCommand
    {
        /// <summary>
        /// Static field shared by all instances; it always refers to the form created by the latest
        /// successful Execute.
        /// </summary>
        private static FormText m_frm;
        /// <summary>
        /// Instance field; stays null until the form is built, and frm_FormClosed disposes it and
        /// sets it back to null.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandBatchText()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The dialog only shows when every earlier condition holds: not Dynamo, IsActiveRevit
            // false, not a family document. Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Passes under Dynamo, or when either IsProfessional call returns true. Because of
            // short-circuiting, -29 is only tried after -1 has failed.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset, -1) && !instance.IsProfessional(mset, -29))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            // Register receives the same MessageSet as the edition checks; a false result stops
            // the command before any form is touched.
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
                    // The ArrayList copy lets the loop close forms without changing the collection
                    // it is walking.
                    foreach (Form frommTable in new System.Collections.ArrayList(formCollection))
                    {
                        if (frommTable.Name == "管道水管文字")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message is treated as a quiet cancel: Cancelled is
                    // returned with no log entry.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper left by an earlier run on this instance can write this log,
                    // and only if CanLog allows it.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandBatchText.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // Only the close loop is guarded; exceptions thrown later while building or
                    // showing the form reach Revit uncaught.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormText(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup runs before Show, in that order, with the Application object taken at
            // the top of Execute.
            m_modelLessEvent.Execute(uiapp);

            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Unhooks the handler from the form in m_frm, then disposes and clears the
                // wrapper.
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
