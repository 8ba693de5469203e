/*
 * Shares one licence check and one dialog among several duct commands. CommonDuctModel is built
 * with a run type. Its Execute checks the licence, then opens FormDuctSystem modally with that run
 * type and the Revit application assigned. A run type outside 0 to 4 only sets message.
 * CommandDuctModelSheBei is one of the entry points: it builds CommonDuctModel with run type 0 and
 * returns its result. Each entry point builds a new CommonDuctModel, so no run type carries over
 * between calls.
 */
#region Namespaces
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using BRIRODORRevit;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
#endregion

namespace TorroTix
{
    /// <summary>
    /// Internal, and created by the public commands rather than by Revit directly.
    /// </summary>
    internal class CommonDuctModel : IExternalCommand
    {
        private static FormDuctSystem m_frm;
        private ModalLessEventWrap m_modelLessEvent;
        private int m_RunTyppe; //0-设备；1-风管；2-风口；3-风阀；4-附件

        /// <summary>
        /// Only RunType is stored; the frm argument is not kept.
        /// </summary>
        public CommonDuctModel(int RunType, FormDuctSystem frm)
        {
            m_RunTyppe = RunType;
        }

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            #region 许可认证
            Autodesk.Revit.ApplicationServices.Application up = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            DllTool dllTool = GlbConstants.dllTool;
            // Every run type shares this one licence code string.
            bool b = dllTool.CheckLicense(doc, "24.0.10.326.86.2205.703", "王建国");
            if (b == false)
            {
                return Result.Succeeded;
            }
            #endregion 

            // Run types 0 to 4 open the dialog on the run type's page; any other value sets message.
            if(m_RunTyppe >= 0 && m_RunTyppe <= 4)
            {
                // Unlike the other dialog commands, no open form is looked for or closed before
                // this one is shown.
                using(FormDuctSystem frm = new FormDuctSystem())
                {
                    frm.RunType = m_RunTyppe;
                    frm.UpApplication = up;
                    frm.ShowDialog();
                }
            }
            else
            {
                // The result stays Succeeded, and Revit displays message only for failed or
                // cancelled commands.
                message = "请选择一种设备类型！";
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
    [Journaling(JournalingMode.NoCommandData)]
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandDuctModelSheBei : IExternalCommand
    {
        private static FormDuctSystem m_frm;

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Run type 0 opens the dialog on the 设备 page, following the codes listed on
            // m_RunTyppe.
            CommonDuctModel up = new CommonDuctModel(0, m_frm);
            return up.Execute(commandData, ref message, elements);
        }
        private void frm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }
    }
}
