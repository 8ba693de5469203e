/*
 * Supplies base types for the plugin's forms and external commands. The form bases build on each
 * other: the first centres the form and sets its icon, the next switches on the maximise and
 * minimise boxes, and two more derive from it without adding settings. Each command base
 * implements Revit's Execute by initialising the plugin, running one of the OBVAZALicnse checks
 * and, only when that returns Succeeded, calling the subclass's one-argument Execute. The three
 * command bases differ only in which check they run.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

using GalaSoft.MvvmLight.Messaging;

using CalreRenKM;

using Attribute = System.Attribute;

namespace EllaTor
{
    /// <summary>
    /// 窗体基类，中心定位，自定义图标
    /// </summary>
    public partial class FormBaseIco : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaseIco()
        {
            this.StartPosition = FormStartPosition.CenterScreen;
            // The icon is made from GetIcon's result through its HICON handle, so derived forms
            // start with it without setting one of their own.
            this.Icon = Icon.FromHandle(GetIcon(GetCmdType()).GetHicon());
        }
    }

    /// <summary>
    /// 窗体基类，带最大化最小化按钮
    /// </summary>
    public class FormBaseMaxMinimizeBox : FormBaseIco
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaseMaxMinimizeBox()
        {
            // Both boxes are switched on here; the two derived types below keep this setting,
            // since their constructors add nothing.
            base.MaximizeBox = true;
            base.MinimizeBox = true;
        }
    }

    /// <summary>
    /// 窗体基类，带最大化最小化按钮
    /// </summary>
    public class FormBaseMaxMinimizeBoxShow : FormBaseMaxMinimizeBox
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaseMaxMinimizeBoxShow()
        {
        }
    }

    /// <summary>
    /// 窗体基类，带最大化最小化按钮
    /// </summary>

    public class FormBaseMaxMinimizeBoxShowFixed : FormBaseMaxMinimizeBoxShow
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormBaseMaxMinimizeBoxShowFixed()
        {
        }
    }

    /// <summary>
    /// 许可
    /// </summary>
    public static class OBVAZALicnse
    {
        /// <summary>
        /// MEP许可检查
        /// </summary>
        /// <returns>通过检查</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result GetMEP(ExternalCommandData commandData, object obj)
        {
            var license = new License();
            // The license is checked only after the user check passes, because && stops at the
            // first false.
            var rt = commandData.IsValideUser(true) && license.checkLicense(commandData, false);
            // A failed check gives Cancelled rather than Failed.
            return rt ? Result.Succeeded : Result.Cancelled;
        }

        /// <summary>
        /// 高级功能许可检查
        /// </summary>
        /// <returns>通过检查</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result GetAdvance(ExternalCommandData commandData, object obj)
        {
            var license = new License();
            var rt = commandData.IsValideUser(true) && license.checkLicense(commandData, false);
            return rt ? Result.Succeeded : Result.Cancelled;
        }

        /// <summary>
        /// 免费功能许可检查
        /// </summary>
        /// <returns>通过检查</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result GetFree(ExternalCommandData commandData, object obj)
        {
            // Free commands need only the user check; no License object is created.
            var rt = commandData.IsValideUser(true);
            return rt ? Result.Succeeded : Result.Cancelled;
        }
    }

    /// <summary>
    /// 外部MEP命令基类
    /// </summary>
    public abstract class ExternalCommandMEP : IExternalCommand
    {
        /// <summary>
        /// Subclasses put the command's work here; it runs only after the checks pass and gets no
        /// message or element set.
        /// </summary>
        public abstract void Execute(ExternalCommandData commandData);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                // Initialisation runs on every invocation and before the license check, so it
                // happens even when the command is then cancelled.
                setting.BasicPlug.Plug.Initialize(commandData.Application);

                Result rt = OBVAZALicnse.GetMEP(commandData, null);
                if (Result.Succeeded == rt)
                    Execute(commandData);

                // Returns the check's result, so once the checks pass the command reports
                // Succeeded whatever the subclass did, unless it throws, which gives Failed.
                return rt;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return Result.Failed;
            }
        }
    }

    /// <summary>
    /// 外部高级功能命令基类
    /// </summary>
    public abstract class ExternalCommandAdvance : IExternalCommand
    {
        public abstract void Execute(ExternalCommandData commandData);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                setting.BasicPlug.Plug.Initialize(commandData.Application);
                // Same flow as the MEP base, with the advanced check.
                Result rt = OBVAZALicnse.GetAdvance(commandData, null);
                if (Result.Succeeded == rt)
                    Execute(commandData);

                return rt;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return Result.Failed;
            }
        }
    }

    /// <summary>
    /// 外部免费功能命令基类
    /// </summary>
    public abstract class ExternalCommandFree : IExternalCommand
    {
        public abstract void Execute(ExternalCommandData commandData);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                setting.BasicPlug.Plug.Initialize(commandData.Application);

                // Same flow, with the user check only.
                Result rt = OBVAZALicnse.GetFree(commandData, null);
                if (Result.Succeeded == rt)
                    Execute(commandData);

                return rt;
            }
            catch (Exception e)
            {
                Common.CatchAction(e);
                return Result.Failed;
            }
        }
    }
}
