/*
 * Opens a modeless FormConduitSystem window from a Revit external command after trial, edition and
 * registration checks. Any open form with a fixed Name is closed before the new one is built. A
 * ModalLessEventWrap is started before Show and disposed when the form closes, and every failed
 * check returns Succeeded.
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
    public class CommandWireGenConduit : IExternalCommand
    {
        /// <summary>
        /// Static; shared by all instances and replaced on each successful Execute.
        /// </summary>
        private static FormConduitSystem m_frm;
        /// <summary>
        /// Instance wrapper; null before setup and after frm_FormClosed.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandWireGenConduit()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit: only an unlicensed run outside Dynamo on a non-family document sees
            // the prompt; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Not bypassed under Dynamo; passes if -1 or -285 passes, with -285 tried only after
            // -1 fails.
            if (!instance.IsProfessional(mset, -1) && !instance.IsProfessional(mset, -285))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Registration is the last gate; a false result exits with Succeeded.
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
                    // Sized from Count and filled by CopyTo, the array is a fixed snapshot that
                    // closing forms cannot change.
                    Form[] openForms = new Form[formCollection.Count];
                    ((System.Collections.ICollection)formCollection).CopyTo(openForms, 0);
                    foreach (Form frommTable in openForms)
                    {
                        if (frommTable.Name == "电气桥架综合一次结果")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled without logging.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper kept from an earlier run on this instance, with CanLog true,
                    // writes this log.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandWireGenConduit.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // The exception message is shown in a closable dialog and the result is
                    // Cancelled; later failures are not caught here.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormConduitSystem(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup with the Application object runs before Show.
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
