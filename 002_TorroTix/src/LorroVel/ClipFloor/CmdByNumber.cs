/*
 * Command that divides a floor into a given number of equal strips. It reads the count from a
 * dialog, checks the license, lets the user pick a floor and then one of its edges, and runs
 * ClipFloorByNum inside one transaction; as the input is a count, no unit conversion is applied. A
 * dialog closed without OK ends with Failed before the license check, and a failed check calls
 * GetLicense.GetLi and falls through to Failed.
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
    /// Manual mode leaves opening and committing the transaction to this command.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByNumber : IExternalCommand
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

            //弹出输入段数对话框
            var frm = new NumInputeFrm();
            var res = frm.ShowDialog();
            bool retFormRunning = false; // false;
            bool retLic = false;
            License licen = new License();
            if (res != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                retLic = licen.Check_License();
                Result Value;
                if (retLic)
                {
                    //选择图形
                    LorroVel.ClipFloor.SelectionFilter.FloorSelectionFilter slcFloorFlt = new SelectionFilter.FloorSelectionFilter();
                    // A cancelled pick throws and ends in the catch below.
                    Autodesk.Revit.DB.Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, slcFloorFlt, "Select a floor");
                    // This filter is built from the picked floor and limits the edge pick.
                    LorroVel.ClipFloor.SelectionFilter.OnGivenFloorSelectionFilter slcOnFloorFlt = new SelectionFilter.OnGivenFloorSelectionFilter(uidoc.Document.GetElement(eleRef) as Floor);
                    bool doIt = doIt = slcFloorFlt.AllowElement(uidoc.Document.GetElement(eleRef));
                    if (doIt)
                    {
                        Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, slcOnFloorFlt, "选择SnapTo平行边");
                        // The count comes from the dialog, which already closed with OK, so it was
                        // parsed successfully.
                        int num = frm.ClipNum;
                        floor = uidoc.Document.GetElement(eleRef) as Floor;
                        edge = floor.GetGeometryObjectFromReference(reference) as Edge;
                        Transaction trans = new Transaction(doc);
                        trans.Start("Clip Floor");
                        // ClipFloorByNumFun creates its own instance from floor, so this one needs
                        // no floor.
                        ClipFloorByNum clip = new ClipFloorByNum();
                        clip.ClipFloorByNumFun(uidoc, floor, edge, num);
                        Value = Result.Succeeded;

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
                // Shows the message and full exception text in one dialog and returns Failed.
                TaskDialog.Show("Revit", String.Format("{0}\n{1}", ex.Message, ex.ToString()));
                return Result.Failed;
            }
            return Result.Failed;
        }
    }
}
