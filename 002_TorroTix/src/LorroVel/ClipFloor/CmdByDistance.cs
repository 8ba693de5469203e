/*
 * Command that cuts a floor into strips of a given width until the strips run off the floor. It
 * reads the width from a dialog, checks the license, lets the user pick a floor and then one of
 * its edges, converts the width to feet and runs ClipFloorByDis inside one transaction. A dialog
 * closed without OK ends with Failed before any license check; a failed check calls
 * GetLicense.GetLi and falls through to Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Windows.Forms;

namespace LorroVel.ClipFloor
{
    /// <summary>
    /// With Manual mode the command itself must start and commit the transaction that holds the
    /// clipping.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdByDistance : IExternalCommand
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
            var frm = new DisInputeFrm();
            var res = frm.ShowDialog();
            bool retFormRunning = false; // false;
            bool retLic = false;
            License licen = new License();
            if (res != System.Windows.Forms.DialogResult.OK)
                return Result.Failed;
            try
            {
                retLic = licen.Check_License();
                Result Result2;
                if (retLic)
                {
                    //选择图形
                    LorroVel.ClipFloor.SelectionFilter.FloorSelectionFilter slcFloorFlt = new SelectionFilter.FloorSelectionFilter();
                    // A cancelled pick throws and is reported by the catch below.
                    Autodesk.Revit.DB.Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, slcFloorFlt, "Select a floor");
                    // Built from the picked floor, this filter restricts the edge pick that
                    // follows.
                    LorroVel.ClipFloor.SelectionFilter.OnGivenFloorSelectionFilter slcOnFloorFlt = new SelectionFilter.OnGivenFloorSelectionFilter(uidoc.Document.GetElement(eleRef) as Floor);
                    bool doIt = doIt = slcFloorFlt.AllowElement(uidoc.Document.GetElement(eleRef));
                    if (doIt)
                    {
                        Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, slcOnFloorFlt, "选择SnapTo平行边");
                        floor = uidoc.Document.GetElement(eleRef) as Floor;
                        edge = floor.GetGeometryObjectFromReference(reference) as Edge;
                        // Millimetres divided by 304.8 give feet; 3000 becomes about 9.84.
                        double offset = frm.ClipLength / 304.8;
                        Transaction trans = new Transaction(doc);
                        trans.Start("Clip Floor");
                        // Only a caller is needed here; ClipFloorByDisFun makes its own instance
                        // from floor.
                        ClipFloorByDis clip = new ClipFloorByDis();
                        clip.ClipFloorByDisFun(uidoc, floor, edge, offset);
                        Result2 = Result.Succeeded;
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
                // The exception message becomes the dialog title and its full text the body.
                TaskDialog.Show(ex.Message, ex.ToString());
                return Result.Failed;
            }
            return Result.Failed;
        }
    }
}
