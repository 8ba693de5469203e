/*
 * Opens a modeless FormStru window from a Revit external command after a trial prompt and an
 * edition check. There is no license registration step here. Any open form with a fixed Name is
 * closed first. The form is paired with a ModalLessEventWrap, which frm_FormClosed disposes when
 * the form closes.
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
    public class CommandStruModel : IExternalCommand
    {
        /// <summary>
        /// Static, so it holds the latest form from any instance of this command.
        /// </summary>
        private static FormStru m_frm;
        /// <summary>
        /// Per-instance wrapper; null until setup and again after the form closes.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandStruModel()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit: the prompt only shows when not Dynamo, IsActiveRevit is false and the
            // document is not a family; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // A single edition number is tested, and the test is not bypassed under Dynamo;
            // failure returns Succeeded.
            if (!instance.IsProfessional(mset, -248))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            try
            {
                try
                {
                    FormCollection formCollection = System.Windows.Forms.Application.OpenForms;
                    // The ArrayList snapshot allows Close to remove forms during the loop.
                    foreach (Form frm in new System.Collections.ArrayList(formCollection))
                    {
                        if (frm.Name == "电力轴网")
                        {
                            frm.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled quietly.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper from an earlier run on this instance with CanLog true writes
                    // this log.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("RevitModelDuct", "CommandUpdateBM.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // A fixed dialog text is shown instead of the exception message, and Cancelled
                    // is returned.
                    TaskDialog.Show("Revit", "项目模型没有修改!");
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }
            m_frm = new FormStru(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup with the Application object happens before Show.
            m_modelLessEvent.Execute(uiapp);

            // Non-modal Show lets Execute return Succeeded while the form remains open.
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Detaches from m_frm as it stands at close time, then disposes and clears the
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
