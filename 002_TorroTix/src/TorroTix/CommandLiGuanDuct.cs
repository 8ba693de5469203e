/*
 * Opens a modeless FormLiGuanDuct window from a Revit external command after trial, edition and
 * registration checks. Any open form with a fixed Name is closed before the new one is created.
 * The new form is paired with a ModalLessEventWrap whose Execute runs before Show and which is
 * disposed when the form closes. Every failed check returns Succeeded instead of an error result.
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
    public class CommandLiGuanDuct : IExternalCommand
    {
        /// <summary>
        /// Static field holding the form from the latest successful Execute across all instances.
        /// </summary>
        private static FormLiGuanDuct m_frm;
        /// <summary>
        /// Instance wrapper; null until setup, and reset to null in frm_FormClosed.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandLiGuanDuct()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit: only an unlicensed run outside Dynamo on a project document sees the
            // box; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Passes under Dynamo or when -1 or -8 passes; -8 is checked only after -1 fails.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset,-8))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // License registration is the last gate; a false result ends with Succeeded.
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
                    // The array is sized from Count and filled by CopyTo, giving a fixed list that
                    // Close cannot change during the loop.
                    Form[] openForms = new Form[formCollection.Count];
                    ((System.Collections.ICollection)formCollection).CopyTo(openForms, 0);
                    foreach (Form frommTable in openForms)
                    {
                        if (frommTable.Name == "喷淋系统")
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
                    // Logs through the wrapper only when an earlier run on this instance left one
                    // and CanLog is true.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandLiGuanDuct.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // Only exceptions from the close loop reach here; later failures in form
                    // creation are not caught.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormLiGuanDuct(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // The wrapper is started with the Application object before the form first appears.
            m_modelLessEvent.Execute(uiapp);
            
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_frm != null)
            {
                // Unhooks from the form in m_frm, then disposes and nulls the wrapper.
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
