/*
 * Cuts a straight wall's location line in two at the point on it nearest to clipPoint, giving
 * ClipWall.Execute two curves; other locations return null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using System.Windows;
using PvLogiciels.dotNetProtector.Runtime;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByPoint:ClipWall
    {
        private XYZ clipPoint;

        [Obfuscation(Feature = "{ C160E130-A552-48B2-BAAB-88D6F3BEBB38 }")]
        public override List<Curve> CreateNewLocationCurves()
        {
            List<Curve> curveList = new List<Curve>();
            if (mywall.Location is LocationCurve)
            {
                LocationCurve lc = mywall.Location as LocationCurve;
                if (lc.Curve is Line)
                {
                    Line startEdge = lc.Curve as Line;
                    XYZ startPoint = startEdge.GetEndPoint(0);
                    XYZ endPoint = startEdge.GetEndPoint(1);
                    // Project gives the closest point on the bound line, e.g. clipPoint (4,3,0) on
                    // a line from (0,0,0) to (10,0,0) gives (4,0,0) and pieces of 4 and 6. A point
                    // that projects onto an end makes a zero-length piece, which Line.CreateBound
                    // rejects.
                    XYZ projectPoint = startEdge.Project(clipPoint).XYZPoint;
                    Line l1 = Line.CreateBound(startPoint, projectPoint);
                    Line l2 = Line.CreateBound(projectPoint, endPoint);
                    curveList.Add(l1);
                    curveList.Add(l2);
                    return curveList;
                }
            }
            return null;
        }
    }

}
