/*
 * Cuts a straight wall's location line into clipNumber pieces of clipLength each, measured from
 * its start, plus a final piece for what is left. Pieces are made in order while a counter i
 * advances. curvePoint keeps each normal piece's start and end so later passes can look back at
 * them. The jump flag, set by a room lookup, switches to a branch that spreads the rest of the
 * line over the last pieces. The resulting list goes to ClipWall.Execute, which builds one wall
 * per curve.
 */
using System;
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
    public partial class ClipWallByDisAndNum : ClipWall
    {
        /// <summary>
        /// Inside CreateNewLocationCurves this field is hidden by a local of the same name, taken
        /// from the wall's location.
        /// </summary>
        private Line startEdge;
        private double clipLength;
        /// <summary>
        /// Used as it stands: a clipNumber of 0 or less makes the loop add nothing, so the whole
        /// line comes back as one piece.
        /// </summary>
        private int clipNumber;
        private DisAndNumInputeFrm thisFrom;

        /// <summary>
        /// Builds clipNumber pieces of clipLength from the start point, and one of the length left.
        /// Parameters are not compared with the line's length, so clipLength 3 and clipNumber 4
        /// always ask for points up to 12.
        /// </summary>
        [Obfuscation(Feature = "{ C3050BDC-6D71-4233-9959-36FDC7B2B412 }")]
        public override List<Curve> CreateNewLocationCurves()
        {
            List<Curve> curveList = new List<Curve>();
            // Only a wall with a straight location line is cut. Anything else returns null, which
            // Execute turns into no new walls.
            if (mywall.Location is LocationCurve)
            {
                LocationCurve lc = mywall.Location as LocationCurve;
                if (lc.Curve is Line)
                {
                    Line startEdge = lc.Curve as Line;
                    double clipLen = clipLength;
                    
                    int i = 0;
                    List<XYZ> curvePoint = new List<XYZ>();
                    // jump changes only inside the look-back check, so it keeps its last value on
                    // passes where no earlier piece matches.
                    bool jump=false;

                    while (i < clipNumber)
                    {
                        // Looks for an earlier piece that starts where the next piece would start;
                        // t steps over start/end pairs. For a match, the room test uses that
                        // piece's end moved half the wall width along Orientation, so jump is true
                        // when a room lies on that side.
                        for (int t=0;t  < curvePoint.Count; t=t+2)
                        {
                            if (startEdge.Evaluate(i * clipLen, false).IsAlmostEqualTo(curvePoint[t]))
                            {
                                XYZ point = curvePoint[t + 1] + mywall.Orientation * mywall.Width / 2;
                                if (mydoc.GetRoomAtPoint(point) == null)
                                {
                                    jump = false;
                                }
                                else
                                {
                                    jump = true;
                                }
                            }
                        }
                        if (!jump)
                        {
                            // Normal piece from raw (not normalized) parameters i*clipLen to
                            // (i+1)*clipLen, e.g. clipLen 3 and i = 2 give [6, 9].
                            Line l = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen, false),
                                                                startEdge.Evaluate((i + 1) * clipLen, false)
                                                         );
                            // Only pieces made here are remembered in curvePoint, as a start/end
                            // pair.
                            curvePoint.Add(l.GetEndPoint(0));
                            curvePoint.Add(l.GetEndPoint(1));
                            curveList.Add(l);
                            i++;
                        }
                        else
                        {
                            // Rest of the line from the current start. num is remainLen / clipLen
                            // rounded, at least 1; Math.Round rounds halves to even, so 7.5 / 3 =
                            // 2.5 gives 2. remainLen2 is what whole pieces leave, e.g. 7 % 3 = 1.
                            double remainLen = startEdge.Length - i * clipLen;
                            int num = (int)(Math.Round(remainLen / clipLen));
                            if (num == 0) num = 1;
                            double remainLen2 = remainLen % clipLen;
                            // Adds num - 1 whole pieces; the break on the last pass leaves that
                            // share to l1 and l2.
                            for (int j = 0; j < num; j++)
                            {
                                if (j == (num - 1)) break;
                                Line l = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen, false),
                                                                startEdge.Evaluate((i + 1) * clipLen, false)
                                                         );
                                curveList.Add(l);
                                i++;
                            }
                            // l1 is one piece plus half of remainLen2, and l2 starts where l1
                            // ends; neither is recorded in curvePoint.
                            Line l1 = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen, false),
                                                                startEdge.Evaluate(i * clipLen + clipLen + remainLen2/2, false)
                                                         );
                            curveList.Add(l1);
                            Line l2 = Line.CreateBound(
                                                                startEdge.Evaluate( i * clipLen + clipLen + remainLen2 / 2, false),
                                                                startEdge.Evaluate( i * clipLen + clipLen * 2 + remainLen2, false)
                                                         );
                            curveList.Add(l2);
                        }
                    }
                    // 余下的长度也建成一段
                    if (curveList.Count > 0 && !jump && startEdge.Length - i * clipLen > mydoc.Application.ShortCurveTolerance)
                    {
                        // This piece ends at the line's true end point, so it takes whatever the
                        // loop left: length 10, clipLength 3 and clipNumber 2 give [0,3], [3,6]
                        // and [6,10]. A leftover no longer than ShortCurveTolerance is dropped,
                        // since Revit does not create lines that short.
                        curveList.Add(Line.CreateBound(startEdge.Evaluate(i * clipLen, false), startEdge.GetEndPoint(1)));
                    }
                    // Reached when clipNumber is 0 or less: the wall is returned uncut as a single
                    // piece.
                    if (curveList.Count == 0)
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
