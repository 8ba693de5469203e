/*
 * Opens a modeless FormGrid window from a Revit external command after a trial prompt and an
 * edition check. No license registration step is made here. Any open form with a fixed Name is
 * closed first. The form is paired with a ModalLessEventWrap that frm_FormClosed disposes.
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
    /// 轴网建模
    /// </summary>
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandGridModel : IExternalCommand
    {
        /// <summary>
        /// Static, so it always points at the most recent form from any instance.
        /// </summary>
        private static FormGrid m_frm;
        /// <summary>
        /// Per-instance wrapper, null until setup and after the form closes.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandGridModel()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The prompt appears only outside Dynamo, unlicensed and in a non-family document;
            // Cancel ends with Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // A single edition number is tested, and the test is not skipped under Dynamo; a false
            // result returns Succeeded.
            if (!instance.IsProfessional(mset,-249))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            try
            {
                try
                {
                    FormCollection formCollection = System.Windows.Forms.Application.OpenForms;
                    // Iterating an ArrayList copy keeps the loop valid while Close removes forms.
                    foreach (Form frm in new System.Collections.ArrayList(formCollection))
                    {
                        if (frm.Name == "暖通轴网")
                        {
                            frm.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled silently.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Wrapper logging needs a wrapper left by an earlier run of this instance and
                    // a true CanLog.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("RevitModelDuct", "CommandUpdateBM.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // The dialog here shows a fixed text instead of the exception message;
                    // Cancelled is returned.
                    TaskDialog.Show("Revit", "项目模型没有修改!");
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }
            m_frm = new FormGrid(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // The wrapper's Execute receives the Application object before the form is shown.
            m_modelLessEvent.Execute(uiapp);

            // Non-modal Show lets Execute return Succeeded while the form stays open.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Detaches from the current m_frm, then disposes and clears the wrapper.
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
