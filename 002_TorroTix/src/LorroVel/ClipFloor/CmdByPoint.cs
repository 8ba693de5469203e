/*
 * Command that cuts a floor once along a line through a picked point. There is no input dialog:
 * after the license check the user picks a floor, a point and then an edge, and ClipFloorBypt runs
 * inside one transaction. Every path returns inside the try or the catch, so a failed license
 * check also returns Failed after calling GetLicense.GetLi.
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
    [Transaction(TransactionMode.Manual)]
    public class CmdByPoint : IExternalCommand
    {
        Autodesk.Revit.DB.Document doc;
        Autodesk.Revit.ApplicationServices.Application app;

        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            doc = uidoc.Document;
            app = uiapp.Application;

            // Passed on as the cut count; ClipFloorBypt builds one line.
            int num = 1;
            bool retLic = false;
            License licen = new License();
            try
            {
                retLic = licen.Check_License();
                Result ResultValue;
                if (retLic)
                {
                    //选择图形
                    LorroVel.ClipFloor.SelectionFilter.FloorSelectionFilter slcFloorFlt = new SelectionFilter.FloorSelectionFilter();
                    Autodesk.Revit.DB.Reference eleRef = uidoc.Selection.PickObject(ObjectType.Element, slcFloorFlt, "Select a floor");
                    Floor floor = uidoc.Document.GetElement(eleRef) as Floor;
                    // Unlike the other commands, this edge filter is built from the floor's
                    // document rather than from the floor itself.
                    LorroVel.ClipFloor.SelectionFilter.OnFloorSelectionFilter slcOnFloorFlt = new SelectionFilter.OnFloorSelectionFilter(floor.Document);
                    bool doIt = false;
                    doIt = slcFloorFlt.AllowElement(uidoc.Document.GetElement(eleRef));
                    if (doIt)
                    {
                        // PickPoint returns a point on the active work plane, so its Z need not
                        // match the floor; ClipFloorBypt zeroes the vertical part of its shift,
                        // keeping the cut at the edge's height.
                        XYZ point = uidoc.Selection.PickPoint("选择接近平行边的点");
                        Reference reference = uidoc.Selection.PickObject(ObjectType.Edge, slcOnFloorFlt, "选择SnapTo平行边");
                        Edge edge = floor.GetGeometryObjectFromReference(reference) as Edge;

                        Transaction trans = new Transaction(doc);
                        trans.Start("Clip Floor");
                        ClipFloorBypt clip = new ClipFloorBypt();
                        clip.ClipFloorBypt_Fun(uidoc, floor, edge, point, num);
                        ResultValue = Result.Succeeded;

                        trans.Commit();
                        return ResultValue;
                    }
                    else return Result.Failed;
                }
                else
                {
                    // A failed license check returns Failed here, right after GetLi.
                    GetLicense.GetLi(app);
                    return Result.Failed;
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show(ex.Message, ex.ToString());
                return Result.Failed;
            }
        }
    }
}
