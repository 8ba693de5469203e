/*
 * Cuts a straight wall's location line into clipNum pieces of equal length for ClipWall.Execute to
 * build walls from. A clipNum below 1 returns the line uncut, and a location that is not a
 * straight line returns null.
 */
using System.Collections.Generic;
using System.Windows;


using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using System.Windows.Controls;
using PvLogiciels.dotNetProtector.Runtime;
using LorroVel.ClipFloor;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByNumber:ClipWall
    {
        /// <summary>
        /// Number of equal pieces; values below 1 mean no cut.
        /// </summary>
        private int clipNum;
        private NumInputeFrm thisFrom;

        [Obfuscation(Feature = "{ 8FBD3DB5-1D14-4C5F-A0D9-EC5FCC4FBB4C }")]
        public override List<Curve> CreateNewLocationCurves()
        {
            List<Curve> curveList = new List<Curve>();
            if (mywall.Location is LocationCurve)
            {
                LocationCurve lc = mywall.Location as LocationCurve;
                if (lc.Curve is Line)
                {
                    Line startEdge = lc.Curve as Line;
                    // Computed before clipNum is checked: with clipNum 0 the double division
                    // yields infinity, but the value is only read inside the clipNum >= 1 branch.
                    double clipLen = startEdge.Length / clipNum;

                    if (clipNum >= 1)
                    {
                        for (int i = 0; i < clipNum; i++)
                        {
                            // Length 10 and clipNum 4 give 2.5 each: [0,2.5], [2.5,5], [5,7.5],
                            // [7.5,10]. The last end is evaluated, not copied from the line's end
                            // point.
                            Line l = Line.CreateBound(
                                                            startEdge.Evaluate(i * clipLen, false),
                                                            startEdge.Evaluate((i + 1) * clipLen, false)
                                                     );
                            curveList.Add(l);
                        }
                    }
                    else
                    {
                        Line l = Line.CreateBound(
                                        startEdge.GetEndPoint(0),
                                        startEdge.GetEndPoint(1)
                                        );
                        curveList.Add(l);
                    }
                    return curveList;
                }
            }
            return null;
        }
    }
}
