/*
 * Asks the user to confirm a changed workflow and then runs a parameter-fill step four times. A
 * TaskDialog explains the new order of steps, and the command ends with Cancelled unless the user
 * picks OK; No and Cancel both stop it. It then opens one transaction and calls
 * SelectByMousePick.SelectMepBeamlLineAndInstanceParameterFill in turn with ExtensionHeight,
 * FrontMark, DeductionValue and ClearHeight, and commits the results together.
 */
using CalreRen;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using RenroNor;

namespace RenroNor
{
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    public class RestoreForBeamClearHeightCompute : Autodesk.Revit.UI.IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            Application app = uidoc.Application.Application;
            myFunctions mf = new myFunctions(uidoc, doc, app);
            string s1 = "新版梁计算高度插件使用方式已经有了变动，先在更新板底扣减的插件中使用“更新成功运行算板底下扣梁高”然后在更新梁净高的插件中使用“更新成功运行算板底下扣梁高” 这样板底扣减信息得到更新；确认";
            TaskDialog td = new TaskDialog("新版梁计算高度插件使用方式已经有了变动");
            td.MainInstruction = s1;//主要提示 先在扣除板厚更新再到梁计算更新
            td.CommonButtons = TaskDialogCommonButtons.No | TaskDialogCommonButtons.Cancel | TaskDialogCommonButtons.Ok;
            TaskDialogResult tdr = td.Show();
            // Only the Ok button lets the command continue.
            if (tdr != TaskDialogResult.Ok)
            {
                return Result.Cancelled;
            }
            // All four fill calls share this transaction, so they commit together as one undo
            // step.
            Transaction ts = new Transaction(doc, "SelectBeamAndInstanceParameterFill");
            ts.Start();
            int i = 0;
            SelectByMousePick bf = new SelectByMousePick();
            if (i == 0)
            {
                bf.SelectMepBeamlLineAndInstanceParameterFill(uidoc, "ExtensionHeight");
                bf.SelectMepBeamlLineAndInstanceParameterFill(uidoc, "FrontMark");
                bf.SelectMepBeamlLineAndInstanceParameterFill(uidoc, "DeductionValue");//之前板厚新版扣除板厚参数
                bf.SelectMepBeamlLineAndInstanceParameterFill(uidoc, "ClearHeight");//梁新版净高参数
            }
            ts.Commit();
            return Result.Succeeded;
        }
    }
}
