/*
 * Opens a modeless FormArch window from a Revit external command. Execute runs a trial prompt and
 * an edition check through the DllTool singleton. It then closes any open WinForms form whose Name
 * equals a fixed literal, builds a fresh form and pairs it with a ModalLessEventWrap before
 * showing it. When that form closes, frm_FormClosed detaches its handler and disposes the wrapper,
 * so each shown form has its own wrapper.
 */
namespace TorroTix
{
    using System;
    using System.Linq;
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
    /// 建筑建模
    /// </summary>
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandArchModel : IExternalCommand
    {
        /// <summary>
        /// Static, so it holds the most recently opened form across every instance of this command;
        /// frm_FormClosed reads it when a form closes.
        /// </summary>
        private static FormArch m_frm;
        /// <summary>
        /// Per-instance wrapper: null until Execute reaches the form setup step, and reset to null
        /// by frm_FormClosed.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandArchModel()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit order matters here. The OK/Cancel box appears only when not under
            // Dynamo, IsActiveRevit is false and the document is not a family document. Choosing
            // Cancel ends the command with Succeeded, not Cancelled.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Unlike the trial check, this edition test is not skipped under Dynamo; a false
            // result also ends with Succeeded.
            if (!instance.IsProfessional(mset, -247))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            try
            {
                try
                {
                    FormCollection formCollection = System.Windows.Forms.Application.OpenForms;
                    // ToArray takes a snapshot first, because Close removes a form from OpenForms
                    // and enumerating the live collection while it shrinks would throw.
                    foreach (Form frm in formCollection.Cast<Form>().ToArray())
                    {
                        if (frm.Name == "建筑轴网")
                        {
                            frm.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled with no log and no dialog;
                    // every other failure falls through to logging.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Wrapper logging only happens if an earlier Execute on this same instance
                    // left a wrapper behind and its CanLog returns true.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("RevitModelDuct", "CommandUpdateBM.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    TaskDialog.Show("Revit", "项目模型没有修改!");
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }
            m_frm = new FormArch(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // The wrapper's Execute gets the Application object before Show, so its setup is done
            // before the form first appears.
            m_modelLessEvent.Execute(uiapp);

            // Show is non-modal and returns at once, so Execute reports Succeeded while the form
            // stays open.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Detaches from whichever form m_frm holds when the close event fires; the wrapper
                // is then disposed and cleared.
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
