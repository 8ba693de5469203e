/*
 * A read-only Revit command that shows the login dialog modally with a new REST client. It returns
 * Succeeded when the form's static m_user is set once the dialog closes, and Cancelled otherwise.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODORFamilyInterFace;

namespace DraveRia
{
    /// <summary>
    /// 打开登录窗口；登录成功为 Succeeded
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    public class CmdLoginBRIRODOR : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            using (FormLoginBRIRODOR form = new FormLoginBRIRODOR { RestApi = new BRIRODORFamilyRest() })
            {
                form.ShowDialog();
            }
            return FormLoginBRIRODOR.m_user != null ? Result.Succeeded : Result.Cancelled;
        }
    }
}
