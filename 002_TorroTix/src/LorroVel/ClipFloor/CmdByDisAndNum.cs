/*
 * Command that cuts a floor into a given number of strips of a given width. It reads width and
 * count from a dialog, checks the license, lets the user pick a floor and then one of its edges,
 * converts the width to feet and runs ClipFloorByDisAndNum inside one transaction. A dialog closed
 * without OK ends with Failed before the license is checked, and a failed license check calls
 * GetLicense.GetLi and also ends with Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using LorroVel.ClipFloor.ClipperTool;
using System;
using System.Windows.Forms;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// Manual mode means the command must open its own transaction before it changes the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByDisAndNum : IExternalCommand
    {
        Autodesk.Revit.DB.Document doc;
        Autodesk.Revit.ApplicationServices.Application app;

        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            doc = uidoc.Document;
            app = uiapp.Application;

            Floor floor = null;
            Edge edge = null;

            //弹出输入距离对话框
            var frm = new DisAndNumInputeFrm();
            var res = frm.ShowDialog();
            bool retFormRunning = false; // false;
            bool retLic = false;
            License licen = new License();
            if (res != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                retLic = licen.Check_License();
                Result ResultValue;
                if (retLic)
                {
                    //选择图形
                    LorroVel.ClipFloor.SelectionFilter.FloorSelectionFilter slcFloorFlt = new SelectionFilter.FloorSelectionFilter();
                    // Cancelling a pick throws, so it ends in the catch below with the message
                    // shown.
                    Autodesk.Revit.DB.Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, slcFloorFlt, "Select a floor");
                    // This second filter is built from the picked floor and guards the edge pick
                    // that follows.
                    LorroVel.ClipFloor.SelectionFilter.OnGivenFloorSelectionFilter slcOnFloorFlt = new SelectionFilter.OnGivenFloorSelectionFilter(uidoc.Document.GetElement(eleRef) as Floor);
                    bool doIt = doIt = slcFloorFlt.AllowElement(uidoc.Document.GetElement(eleRef));
                    if (doIt)
                    {
                        Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, slcOnFloorFlt, "选择SnapTo平行边");
                        floor = uidoc.Document.GetElement(eleRef) as Floor;
                        edge = floor.GetGeometryObjectFromReference(reference) as Edge;
                        // Dividing by 304.8 turns millimetres into feet, the API's internal length
                        // unit; 600 becomes about 1.97.
                        double offset = frm.Length / 304.8;
                        int num = frm.Number;
                        Transaction trans = new Transaction(doc);
                        trans.Start("Clip Floor");
                        ClipFloorByDisAndNum clip = new ClipFloorByDisAndNum();
                        // A parameterless instance is enough here because ClipFloorByDisAndNumFun
                        // builds its own instance from floor.
                        clip.ClipFloorByDisAndNumFun(uidoc, floor, edge, offset, num);

                        trans.Commit();
                       return Result.Succeeded;
                    }
                    else return Result.Failed;


                }
                else
                {
                    GetLicense.GetLi(app);
                }

            }
            catch (Exception ex)
            {
                // Any exception, a cancelled pick included, is shown with its message and full
                // text, and the command returns Failed.
                TaskDialog.Show("Revit", String.Format("{0}\n{1}",ex.Message,ex.ToString()));
                return Result.Failed;
            }
            return Result.Failed;
            
        }




    }
}
