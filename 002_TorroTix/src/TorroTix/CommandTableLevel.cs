/*
 * Opens a modeless FormTable window from a Revit external command after trial, edition and
 * registration checks. Before the new form is built, any open form with a fixed Name is closed. A
 * ModalLessEventWrap is created around the form, started before Show and disposed in
 * frm_FormClosed. Every failed check returns Succeeded.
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
    /// 图纸排版
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandTableLevel : IExternalCommand
    {
        /// <summary>
        /// Static field holding the form from the latest Execute of any instance.
        /// </summary>
        private static FormTable m_frm;
        /// <summary>
        /// Instance wrapper; set at form setup and cleared when the form closes.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandTableLevel()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit: the prompt appears only when not Dynamo, IsActiveRevit is false and
            // the document is not a family; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // A single edition number is tested, with no Dynamo bypass; failure ends with
            // Succeeded.
            if (!instance.IsProfessional(mset, -16777216))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            // Register uses the shared MessageSet; a false result stops before the form search.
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
                    // ToList builds a snapshot first, because closing forms changes OpenForms.
                    foreach (Form frommTable in formCollection.Cast<Form>().ToList())
                    {
                        if (frommTable.Name == "平面图排版")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled with no log or dialog.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper left by an earlier run on this instance, with CanLog true,
                    // logs here.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandTableLevel.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            // Unlike the door-table command, no Name is assigned here; whatever name FormTable
            // gives itself decides whether the loop above finds it later.
            m_frm = new FormTable(commandData.Application, null);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup with the Application object runs before Show.
            m_modelLessEvent.Execute(uiapp);

            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Detaches from m_frm, then disposes and clears the wrapper.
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
