/*
 * Opens a modeless FormTable window named with the same literal that the close loop searches for,
 * after trial, edition and registration checks. Because the name is set at construction, a later
 * run finds and closes this form before opening its replacement. A ModalLessEventWrap is started
 * before Show and disposed when the form closes.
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

    [Transaction(TransactionMode.Manual)]
    public class CommandTableDoor : IExternalCommand
    {
        /// <summary>
        /// Static; shared by all instances and replaced on each successful Execute.
        /// </summary>
        private static FormTable m_frm;
        /// <summary>
        /// Instance wrapper, null outside the span between form setup and form close.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandTableDoor()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The box appears only outside Dynamo, unlicensed and in a project document; Cancel
            // returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Only -1 is tested, and the test is not skipped under Dynamo.
            if (!instance.IsProfessional(mset, -1))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            // Registration runs after the edition check; a false result exits with Succeeded.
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
                    // Explicit Enumerable calls build a snapshot array, so Close cannot break the
                    // iteration.
                    foreach (Form frommTable in System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Form>(formCollection)))
                    {
                        if (frommTable.Name == "户型表生成")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled with no log.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Logs through a wrapper only if an earlier run on this instance left one and
                    // CanLog is true.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandTableDoor.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // Other close-loop failures are written to ErrorLog, shown, and returned as
                    // Cancelled.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            // Setting Name to the searched literal is what lets the loop above close this form on
            // the next run.
            m_frm = new FormTable(commandData.Application, null) { Name = "户型表生成" };
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // The wrapper's Execute runs with the Application object before Show.
            m_modelLessEvent.Execute(uiapp);

            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Unhooks from the current m_frm, then disposes and nulls the wrapper.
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
