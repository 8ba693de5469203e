/*
 * Cuts a straight wall's location line into consecutive pieces of a fixed length and returns them
 * for ClipWall.Execute to turn into walls. The loop advances a counter i one clipLength at a time.
 * curvePoint records each normal piece's start and end so later passes can compare against them.
 * The jump flag, set by a room lookup, switches to a branch that spreads the rest of the line over
 * the final pieces. What the loop leaves becomes one last piece, and a line too short for a whole
 * piece comes back uncut.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using PvLogiciels.dotNetProtector.Runtime;
using LorroVel.ClipFloor;

namespace LorroFen.ClipWall.ClipWallTool
{
    public partial class ClipWallByDistance : ClipWall
    {
        /// <summary>
        /// Not read by CreateNewLocationCurves, which takes the line from the wall's location into
        /// a local of the same name.
        /// </summary>
        private Line startEdge;
        /// <summary>
        /// Must be positive for the loop to step forward. With clipLength at least the line's
        /// length the loop does not run, and the whole line comes back as one piece.
        /// </summary>
        private double clipLength;
        private DisInputeFrm thisFrom;

        /// <summary>
        /// Cuts the location line into pieces of clipLength measured from its start point, the last
        /// piece the length left; returns null when the location is not a straight line.
        /// </summary>
        [Obfuscation(Feature = "{ 50D636CF-1C23-4BED-A898-1294D985B98F }")]
        public override List<Curve> CreateNewLocationCurves()
        {
            List<Curve> curveList = new List<Curve>();
            // Locations that are not a LocationCurve holding a Line fall through to null, which
            // Execute treats as no curves.
            if (mywall.Location is LocationCurve)
            {
                LocationCurve lc = mywall.Location as LocationCurve;
                if (lc.Curve is Line)
                {
                    Line startEdge = lc.Curve as Line;
                    double clipLen = clipLength;
                    
                    int i = 0;
                    List<XYZ> curvePoint = new List<XYZ>();
                    // jump is only rewritten by the look-back check below; otherwise it carries
                    // over between passes.
                    bool jump=false;

                    // The loop runs only while a whole piece still fits. For length 10 and clipLen
                    // 3 it makes [0,3], [3,6] and [6,9]; the last unit gets its piece after the loop.
                    while (i * clipLen + clipLen < startEdge.Length)
                    {
                        // An earlier piece starting at the current point triggers a room lookup
                        // just past its end, half the wall width along Orientation. A room there
                        // sets jump, and no room clears it.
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
                            // Normal piece between raw parameters i*clipLen and (i+1)*clipLen.
                            Line l = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen, false),
                                                                startEdge.Evaluate((i + 1) * clipLen, false)
                                                         );
                            // The start/end pair is stored so later passes can match against it at
                            // even indexes.
                            curvePoint.Add(l.GetEndPoint(0));
                            curvePoint.Add(l.GetEndPoint(1));
                            curveList.Add(l);
                            i++;
                        }
                        else
                        {
                            // num is the rest divided by clipLen and rounded, never below 1, e.g.
                            // rest 8 and clipLen 3 give 2.67, which rounds to 3. remainLen2 = 8 %
                            // 3 = 2 is the part no whole piece covers.
                            double remainLen = startEdge.Length - i * clipLen;
                            int num = (int)(Math.Round(remainLen / clipLen));
                            if (num == 0) num = 1;
                            double remainLen2 = remainLen % clipLen;
                            // The break on the last pass means num - 1 whole pieces are added
                            // here.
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
                            // l1 gets one piece plus half of remainLen2, and l2 continues from its
                            // end; the pair is not stored in curvePoint.
                            Line l1 = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen, false),
                                                                startEdge.Evaluate(i * clipLen + clipLen + remainLen2 / 2, false)
                                                         );
                            curveList.Add(l1);
                            Line l2 = Line.CreateBound(
                                                                startEdge.Evaluate(i * clipLen + clipLen + remainLen2 / 2, false),
                                                                startEdge.Evaluate(i * clipLen + clipLen * 2 + remainLen2, false)
                                                         );
                            curveList.Add(l2);
                        }
                    }
                    // 余下不足一段的长度也建成一段
                    if (curveList.Count > 0 && !jump && startEdge.Length - i * clipLen > mydoc.Application.ShortCurveTolerance)
                    {
                        // With length 9 and clipLen 3 the loop stops at i = 2, because 9 < 9 is
                        // false, so this adds [6,9] as a third equal piece. A leftover within
                        // ShortCurveTolerance is skipped, since Revit does not create lines that
                        // short.
                        curveList.Add(Line.CreateBound(startEdge.Evaluate(i * clipLen, false), startEdge.GetEndPoint(1)));
                    }
                    // Reached only when clipLength is not shorter than the line, e.g. a 10-long
                    // line with clipLength 12.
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
