/*
 * Entry command plus the shared state object. Command checks ProHand.GetJurisdiction(1) before
 * opening FormManage as a modeless window. Data is held by FormManage, DoExecute and CancellEvent
 * alike. It carries the pending element and its view, the created note id and the note message
 * between the document-change handler, the timer and the external event.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using RevitAddInUtility;

namespace ManageElementExplain
{
    /// <summary>
    /// Monitor starts true; every other property stays null until FormManage or CancellEvent sets
    /// it.
    /// </summary>
    public class Data
    {
        public Data(UIApplication uiapp)
        {
            this.uiApp = uiapp;
            this.Monitor = true;
        }
        public UIApplication uiApp { get; set; }
        public ExternalEvent External { get; set; }
        public DoExecute execute { get; set; }
        public bool Monitor { get; set; }
        public ElementId LocationElementId { get; set; }
        public Autodesk.Revit.DB.View SelectView { get; set; }
        public ElementId ChangeElementId { get; set; }
        public string ChangeMessage { get; set; }
    }

    /// <summary>
    /// Manual mode: the command opens no transaction itself, and later model changes happen in
    /// CancellEvent's own transaction.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Without the permission, a dialog shows the license type text and the command returns
            // Cancelled.
            bool jurisdiction = ProHand.GetJurisdiction(1);
            Result result;
            if (jurisdiction)
            {
                result = this.ExecuteCommand(commandData.Application);
            }
            else
            {
                TaskDialog.Show("Notice", "许可权类型：" + ProHand._wl.WLType_Text + ",不包含插件的使用权限，请联系广联达工作人员增加许可权");
                result = Result.Cancelled;
            }
            return result;
        }

        public Result ExecuteCommand(UIApplication uiApp)
        {
            try
            {
                DllTool.Detach("System.Windows.Interactivity");
                FormManage formManage = new FormManage(uiApp);
                FormLocationClass.FormLocation(uiApp, formManage);
                // Show is modeless, so Execute returns Succeeded while the window stays open.
                // Later Revit work reaches the API context only through the external event.
                formManage.ShowForm();
            }
            catch (Exception ex)
            {
                // Any exception while building or showing the window is shown in a dialog and
                // returns Failed.
                TaskDialog.Show("Revit", ex.Message + "\r\n" + ex.StackTrace);
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
