/*
 * Runs a parameterised FormFoundation launch. A stored type number picks which edition number is
 * tested, and the same type is then passed to the new form. Unlike the separate foundation
 * commands, it closes no existing form, attaches no close handler and catches no exceptions.
 */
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

namespace TorroTix
{
    /// <summary>
    /// Runs the trial, edition and Register checks, then opens FormFoundation for its type. It
    /// returns Succeeded on every path.
    /// </summary>
    public class CommonFoundation : IExternalCommand
    {
        /// <summary>
        /// Leaves m_nType at 0, which the switch in Execute treats as the -37 default.
        /// </summary>
        public CommonFoundation()
        {
        }

        /// <summary>
        /// Static, so the form set here or by the constructor is shared with every other instance.
        /// </summary>
        private static FormFoundation m_frm;
        private ModalLessEventWrap m_modelLessEvent;
        /// <summary>
        /// Type number read both by the switch in Execute and by the FormFoundation constructor.
        /// </summary>
        private int m_nType;
        /// <summary>
        /// Stores the type and the given form; Execute later replaces the static form with a new
        /// one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CommonFoundation(int nType, FormFoundation frm)
        {
            m_nType = nType;
            m_frm = frm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
        {
            Autodesk.Revit.ApplicationServices.Application uiapp = commandData.Application.Application;
            Document doc = commandData.Application.ActiveUIDocument.Document;
            MessageSet mset = new MessageSet(doc);
            BRIRODORRevit.DllTool instance = BRIRODORRevit.DllTool.GetInstance();
            if (!instance.IsDynamo() && !License.IsActiveRevit() && !commandData.Application.ActiveUIDocument.Document.IsFamilyDocument && MessageBox.Show("Revit Source 试用版，是否执行本命令？","BRIRODOR-Tools 试用版",MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // -37 is the default for any type not listed. Example: m_nType -3 gives -38, m_nType
            // -1 gives -39, and m_nType 0 stays -37.
            int num = -37;
            switch (m_nType)
            {
                case -2:
                    num = -37;
                    break;
                case -3:
                    num = -38;
                    break;
                case -1:
                    num = -39;
                    break;
            }
            // Passes under Dynamo, or when -1 or the mapped number passes; failure returns
            // Succeeded.
            if (!instance.IsDynamo() && !instance.IsProfessional(mset,-1) && !instance.IsProfessional(mset, num))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            License l = new License(commandData.Application);
            if (!l.Register(mset))
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            // The new form replaces whatever the constructor stored, and Show returns at once,
            // leaving it open.
            m_frm = new FormFoundation(commandData.Application, m_nType);
            m_frm.Show();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
