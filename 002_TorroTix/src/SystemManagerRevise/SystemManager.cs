/*
 * Revit external command that opens the add-in's main form without blocking Revit. It takes the
 * application and active document from the command data, hands both to a FormManager, and returns
 * whatever result that dialog call gives back.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitAddInUtility;

namespace SystemManagerRevise
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class SystemManager : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            Autodesk.Revit.ApplicationServices.Application app = commandData.Application.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Document doc = uiDoc.Document;
            DllTool dllTool = DllTool.Instance();
            FormManager formManager = new FormManager(app, doc);
            return formManager.ShowModelessDialog();
        }
    }
}
