/*
 * Runs a command only after ProHand.GetJurisdiction(1) grants permission; otherwise it shows the
 * permission type in a notice and returns Cancelled. On success it calls the command's
 * ExecuteCommand with the UI application.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitAddInUtility;

namespace ValraVo
{
    /// <summary>
    /// The commands' common start: the permission check, then the command's own ExecuteCommand.
    /// </summary>
    public static class BRIRODORCommandTools
    {
        public static Result ExecuteCommandTool(IExternalCommand command, ExternalCommandData commandData, ref string message)
        {
            if (!ProHand.GetJurisdiction(1))
            {
                TaskDialog.Show("Notice", "许可权类型：" + ProHand._wl.WLType_Text + ",不包含插件的使用权限，请联系工作人员增加许可权");
                return Result.Cancelled;
            }
            // ExecuteCommand is found by name through reflection, so each command needs a public
            // method of that name that takes the UIApplication and returns a Result; without one,
            // the call throws.
            return (Result)command.GetType().GetMethod("ExecuteCommand").Invoke(command, new object[] { commandData.Application });
        }
    }
}
