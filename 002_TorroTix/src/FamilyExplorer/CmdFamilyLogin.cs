/*
 * Stores the running Revit version number in the shared family-library settings, then blocks on
 * the login form with a new REST client attached. The command result depends only on whether the
 * form ends with a user set.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODORFamilyInterFace;

namespace FamilyExplorer
{
    /// <summary>
    /// 族库登录：记下当前 Revit 版本，打开登录窗口；登录成功为 Succeeded
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    public class CmdFamilyLogin : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ((App)CalreRenKM.FGen.Revitm_UiCtrledApp).Revitm_UiCtrlApp.obj_Settings.Revitm_SettingsValue.RevitVersion = commandData.Application.Application.VersionNumber;
            // The using block disposes the form after ShowDialog returns and LoginUser has been
            // read.
            using (FormLogin form = new FormLogin { RestApi = new BRIRODORFamilyRest() })
            {
                form.ShowDialog();
                return form.LoginUser != null ? Result.Succeeded : Result.Cancelled;
            }
        }
    }
}
