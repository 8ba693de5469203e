/*
 * Opens a modeless FormDiNuanSystem window from a Revit external command after trial, edition and
 * registration checks. Any open form with a fixed Name is closed first. The new form gets a
 * ModalLessEventWrap, which is started before Show and disposed in frm_FormClosed. Every refusal
 * from a check returns Succeeded.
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
    /// 地暖系统
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandDiNuan : IExternalCommand
    {
        /// <summary>
        /// Static, so it holds the form from the most recent Execute of any instance.
        /// </summary>
        private static FormDiNuanSystem m_frm;
        /// <summary>
        /// Instance wrapper; null before setup and again after frm_FormClosed disposes it.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandDiNuan()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // The prompt only shows outside Dynamo, without IsActiveRevit and outside family
            // documents; Cancel ends with Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Accepted under Dynamo or when -1 or -286 passes; -286 is only tried after -1 fails.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset, -286))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Register uses the shared MessageSet; a false result exits before any form work.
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
                    // The form list is copied so that Close can remove entries without breaking
                    // the loop.
                    foreach (Form frommTable in new System.Collections.ArrayList(formCollection))
                    {
                        if (frommTable.Name == "暖通电力系统图")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled with no log and no dialog.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Logging through the wrapper needs a wrapper left by an earlier run of this
                    // instance and a true CanLog.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandDiNuan.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // The dialog shows the raw exception message; only failures in the close loop
                    // arrive here.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormDiNuanSystem(commandData.Application);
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
                // Detaches from the form held in m_frm at close time, then the wrapper below is
                // disposed and cleared.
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
