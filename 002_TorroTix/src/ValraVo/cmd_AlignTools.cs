/*
 * Revit command that hands Execute to BRIRODORCommandTools.ExecuteCommandTool. ExecuteCommand
 * stores the UIApplication and active document in UIData, wraps an ExternalEventHandler in an
 * ExternalEvent and shows a FormTools window that holds both.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using CalreRen;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI.Selection;
using System.Windows.Threading;
using Application = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;

namespace ValraVo
{
    [Transaction(TransactionMode.Manual)]
    public class cmd_AlignTools : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return BRIRODORCommandTools.ExecuteCommandTool(this, commandData, ref message);
        }
        public Result ExecuteCommand(UIApplication app)
        {
            Autodesk.Revit.DB.Document document = app.ActiveUIDocument.Document;

            //=====================尺寸对齐=======================
            UIData.App = app;
            UIData.Document = app.ActiveUIDocument.Document;
            ExternalEventHandler HostHandler = new ExternalEventHandler(); //注册外部事件响应对象	
            // A modeless window cannot change the model from its own UI events; raising this event
            // lets Revit run the handler in a valid API context.
            ExternalEvent HostEvent = ExternalEvent.Create(HostHandler);
            FormTools MyWin = new FormTools(HostEvent, HostHandler);
            // Show rather than ShowDialog, so the command returns Succeeded immediately while the
            // window stays open.
            MyWin.Show();
            
            return Result.Succeeded;
        }
    }
}
