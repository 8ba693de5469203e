/*
 * Opens a modeless FormLiGuanPipe window from a Revit external command after trial, edition and
 * registration checks. An already open form with a fixed Name is closed first. The new form gets a
 * ModalLessEventWrap, which is started before Show and disposed by frm_FormClosed. Failed checks
 * end the command with Succeeded.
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
    public class CommandLiGuanPipe : IExternalCommand
    {
        /// <summary>
        /// Static, so it always refers to the form created by the latest Execute of any instance.
        /// </summary>
        private static FormLiGuanPipe m_frm;
        /// <summary>
        /// Instance wrapper, present only between form setup and form close.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandLiGuanPipe()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The OK/Cancel box appears only outside Dynamo, when IsActiveRevit is false and the
            // document is not a family; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Accepted under Dynamo, or if -1 or -30 passes; short-circuiting skips -30 once -1
            // succeeds.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset, -30))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // A false Register result stops the command before any form is closed or created.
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
                    // The ArrayList copy lets Close remove forms without invalidating the loop.
                    foreach (Form frommTable in new System.Collections.ArrayList(formCollection))
                    {
                        if (frommTable.Name == "生成电线导管管道")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message is a silent cancel that returns Cancelled.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper kept from an earlier run on this instance, and only with
                    // CanLog true, writes here.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandLiGuanPipe.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // The exception message goes into a closable dialog, and the result is
                    // Cancelled.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormLiGuanPipe(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup runs before Show with the Application object taken at the top.
            m_modelLessEvent.Execute(uiapp);
            
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Detaches from the form held in m_frm, then disposes and clears the wrapper.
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
