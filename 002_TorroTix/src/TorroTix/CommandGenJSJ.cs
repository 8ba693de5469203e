/*
 * Opens a modeless FormJSJ window from a Revit external command after trial, edition and
 * registration checks. Any open form with a fixed Name is closed before the new one is built. A
 * ModalLessEventWrap is paired with the form, started before Show and disposed when the form
 * closes.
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
    /// 孔洞生成
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandGenJSJ : IExternalCommand
    {
        /// <summary>
        /// Static: shared by every instance and replaced by each successful Execute.
        /// </summary>
        private static FormJSJ m_frm;
        /// <summary>
        /// Instance wrapper, set during setup and cleared in frm_FormClosed.
        /// </summary>
        private ModalLessEventWrap m_modelLessEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommandGenJSJ()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            // Short-circuit: the box shows only when not Dynamo, IsActiveRevit is false and the
            // document is not a family; Cancel returns Succeeded.
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？", "BRIRODOR-Tools 试用版", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Unlike several sibling commands, this check is not skipped under Dynamo; it passes
            // if -1 or -68 passes.
            if (!instance.IsProfessional(mset, -1) && !instance.IsProfessional(mset,-68))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // Registration is checked only after the edition test has passed; failure exits with
            // Succeeded.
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
                    // ToList materialises the forms first, because Close removes them from
                    // OpenForms during the loop.
                    foreach (Form frommTable in formCollection.Cast<Form>().ToList())
                    {
                        if (frommTable.Name == "暖通孔洞")
                        {
                            frommTable.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A matching exception message returns Cancelled without any logging.
                    if (ex.Message == "用户取消")
                    {
                        return Autodesk.Revit.UI.Result.Cancelled;
                    }
                    // Only a wrapper kept from an earlier run on this instance, with CanLog true,
                    // writes this log.
                    if (m_modelLessEvent != null && m_modelLessEvent.CanLog())
                    {
                        m_modelLessEvent.WriteLog("TorroTix", "CommandGenJSJ.cs", "Execute", ex, commandData.Application.Application);
                    }
                    ErrorLog.Write(ex);
                    // Other failures are recorded in ErrorLog, shown in a dialog, and end the
                    // command as Cancelled.
                    TaskDialog.Show("Revit", "系统出现点小问题：" + ex.Message, TaskDialogCommonButtons.Close);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            }
            finally
            {
            }

            m_frm = new FormJSJ(commandData.Application);
            m_frm.FormClosed += frm_FormClosed;
            m_modelLessEvent = new ModalLessEventWrap(m_frm);
            // Wrapper setup happens before Show, using the Application object read at the start.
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
