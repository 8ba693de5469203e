/*
 * Turns groups of Revit curves into closed, flat curve loops and reports one center point for the
 * area they cover. GetLopByLine collects every curve endpoint, tracks the XY bounding box, merges
 * endpoints that lie within tolerance of each other, scales the rest into Clipper integer points
 * and runs a union on them as one closed path. The closed paths Clipper returns are turned back
 * into Revit lines at Z = 0 and wrapped in CurveLoop objects. The handler keeps the EEHData passed
 * to its constructor and its own copy of that data's DTLOptions reference.
 */
#region Namespaces
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;
using BIM.Net.Win32API.Core;
using System.Drawing.Imaging;
using RevitAPIUI = Autodesk.Revit.UI;
using DB = Autodesk.Revit.DB;

#endregion Namespaces

namespace CaculateNetheight.Trusteeship
{
    public partial class ExternalEventHandler : IExternalEventHandler
    { 
        EEHData EEHData { get; set; }

        private DTLOptions DTLOptions { get; set; }
        MouseHook MouseHook { get; set; }
        /// <summary>
        /// DTLOptions is read from eehData only here, so assigning a new object to
        /// eehData.DTLOptions later does not change what this handler holds.
        /// </summary>
        public ExternalEventHandler(EEHData eehData)
        {
            this.EEHData = eehData;
            this.DTLOptions = eehData.DTLOptions;
        }

        /// <summary>
        /// After merging, the order of the endpoints is the vertex order of the polygon given to
        /// Clipper, so curves that do not follow each other head to tail produce a self-crossing
        /// outline. roomPoints is replaced, not appended to, on both return paths.
        /// </summary>
        private List<CurveLoop> GetLopByLine(List<List<Curve>> curvess, ref List<XYZ> roomPoints)
        {
            List<ClipperLib.IntPoint> points = new List<ClipperLib.IntPoint>();
            List<XYZ> pfinds = new List<XYZ>();
            double maxX = double.MinValue, maxY = double.MinValue, minX = double.MaxValue, minY = double.MaxValue;
            foreach (List<Curve> curves in curvess)
            {

                foreach (Curve c in curves)
                {
                    pfinds.Add(c.GetEndPoint(0));
                    pfinds.Add(c.GetEndPoint(1));
                    if (c.GetEndPoint(0).X > maxX)
                        maxX = c.GetEndPoint(0).X;
                    else if (c.GetEndPoint(0).X < minX)
                        minX = c.GetEndPoint(0).X;
                    if (c.GetEndPoint(1).X > maxX)
                        maxX = c.GetEndPoint(1).X;
                    else if (c.GetEndPoint(1).X < minX)
                        minX = c.GetEndPoint(1).X;
                    if (c.GetEndPoint(0).Y > maxY)
                        maxY = c.GetEndPoint(0).Y;
                    else if (c.GetEndPoint(0).Y < minY)
                        minY = c.GetEndPoint(0).Y;
                    if (c.GetEndPoint(1).Y > maxY)
                        maxY = c.GetEndPoint(1).Y;
                    else if (c.GetEndPoint(1).Y < minY)
                        minY = c.GetEndPoint(1).Y;

                }
            }

            // Center of the bounding box at Z = 0. For a rectangle traced as lines
            // (0,0)-(10,0)-(10,4)-(0,4)-(0,0), maxX ends at 10, minX at 0, maxY at 4 and minY at
            // 0, giving (5, 2, 0).
            XYZ roomPoint = new XYZ((minX + maxX) / 2, (minY + maxY) / 2, 0);

            // Each pass first removes every later point that matches point i, then emits point i.
            // The last surviving point has nothing left to compare with, so it is added after the
            // loop.
            for (int i = 0; i < pfinds.Count - 1; i++)
            {
                for (int j = i + 1; j < pfinds.Count; j++)
                {
                    // The tolerance is 1d.MMToFt(). Decrementing j after RemoveAt makes the
                    // element that shifts into slot j get checked next.
                    if (pfinds[i].IsAlmostEqualTo(pfinds[j], 1d.MMToFt())) pfinds.RemoveAt(j--);
                }
                // IntPoint stores integers, so the FtToMM values are truncated to whole units
                // before clipping.
                ClipperLib.IntPoint cx = new ClipperLib.IntPoint(pfinds[i].X.FtToMM(), pfinds[i].Y.FtToMM());
                points.Add(cx);
            }

            // Throws InvalidOperationException when curvess holds no curves, because pfinds is
            // then empty.
            ClipperLib.IntPoint pfind = new ClipperLib.IntPoint(pfinds.Last().X.FtToMM(), pfinds.Last().Y.FtToMM());
            points.Add(pfind);

            ClipperLib.PolyTree poly = new ClipperLib.PolyTree();
            ClipperLib.Clipper clipper = new ClipperLib.Clipper();
            clipper.AddPath(points, ClipperLib.PolyType.ptSubject, true);
            // A union of a single closed subject path splits a self-crossing outline into simple
            // polygons. ClosedPathsFromPolyTree then flattens outer boundaries and holes into one
            // list.
            clipper.Execute(ClipperLib.ClipType.ctUnion, poly);
            List<List<ClipperLib.IntPoint>> list = ClipperLib.Clipper.ClosedPathsFromPolyTree(poly);
            List<CurveLoop> CurveLoops = new List<CurveLoop>();
            foreach (List<Curve> curves in curvess)
            {
                foreach (Curve cv in curves)
                {
                    // IsLineCurve on the curve being visited picks the branch. The line branch
                    // returns on the first path it can build.
                    if (IsLineCurve(cv))
                    {
                        List<XYZ> Pxyzs = new List<XYZ>();
                        List<Curve> Cvs = new List<Curve>();
                        foreach (List<ClipperLib.IntPoint> ip in list)
                        {
                            // A path of two or fewer points encloses no area and is skipped, which
                            // leaves Cvs empty and reaches the continue below.
                            if (ip.Count > 2)
                            {
                                foreach (ClipperLib.IntPoint ip1 in ip)
                                {
                                    XYZ xYZ = new XYZ(((double)ip1.X).MMToFt(), ((double)ip1.Y).MMToFt(), 0);
                                    Pxyzs.Add(xYZ);
                                }
                                for (int i = 0; i < Pxyzs.Count - 1; i++)
                                {
                                    Cvs.Add(Line.CreateBound(Pxyzs[i], Pxyzs[i + 1]));

                                }
                                // Closing segment from the last vertex back to the first. Clipper
                                // paths do not repeat their start point, so without it the loop
                                // would stay open.
                                Cvs.Add(Line.CreateBound(Pxyzs.Last(), Pxyzs[0]));
                            }
                            if (Cvs.Count == 0) continue;
                            CurveLoops.Add(CurveLoop.Create(Cvs));
                            // Only the first path with more than two points becomes a loop here.
                            // The center is set before returning, so callers get it on this exit
                            // too.
                            roomPoints = new List<XYZ>
                            {
                                roomPoint
                            };
                            return CurveLoops;
                        }
                    }

                    #region rectanglebianhu

                    else
                    {
                        #region evour

                        List<XYZ> Pxyzs = new List<XYZ>();
                        List<Curve> Cvs = new List<Curve>();
                        foreach (List<ClipperLib.IntPoint> ip in list)
                        {
                            if (ip.Count > 2)
                            {
                                foreach (ClipperLib.IntPoint ip1 in ip)
                                {
                                    XYZ xYZ = new XYZ(((double)ip1.X).MMToFt(), ((double)ip1.Y).MMToFt(), 0);
                                    Pxyzs.Add(xYZ);
                                }
                                for (int i = 0; i < Pxyzs.Count - 1; i++)
                                {
                                    Cvs.Add(Line.CreateBound(Pxyzs[i], Pxyzs[i + 1]));

                                }
                                Cvs.Add(Line.CreateBound(Pxyzs.Last(), Pxyzs[0]));
                            }
                            if (Cvs.Count == 0) continue;
                            CurveLoops.Add(CurveLoop.Create(Cvs));


                        }

                        #endregion
                    }

                    #endregion
                }
            }
            // Reached when no line branch returned, including when Clipper yields no usable path.
            // In that case CurveLoops is empty but roomPoints still holds the center.
            roomPoints = new List<XYZ>
            {
                roomPoint
            };
            return CurveLoops;
        }
    }
}
