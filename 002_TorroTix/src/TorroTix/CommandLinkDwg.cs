#region Namespaces
using System.Windows.Forms;
using Autodesk.Revit.UI;
using BRIRODORRevit;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.Attributes;
using System.Security.Policy;
#endregion

namespace TorroTix
{
    [Transaction(TransactionMode.Manual)]
    public class CommandLinkDwg : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            Autodesk.Revit.ApplicationServices.Application up = commandData.Application.Application;
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            DllTool dllTool = GlbConstants.dllTool;
            bool b = dllTool.CheckLicense(doc, "24.0.10.326.86.2205.803", "王建国");
            // Unlike the modelling commands, a failed licence check here returns Failed.
            if (b == false)
            {
                return Result.Failed;
            }
            Autodesk.Revit.UI.Result rvResult = Autodesk.Revit.UI.Result.Failed;

            // Once the check passes, the command always returns Succeeded and changes nothing in
            // the document.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
