/*
 * Rebuilds a CurveLoop with its tiny curves removed and the gaps reconnected. RemoveShortCurves
 * first drops the short curves, then walks the survivors in order, pairing each curve with the one
 * after it and wrapping from the last back to the first. A pair of non-line curves yields a
 * three-point arc, a pair of lines yields a line from a computed corner to the next line's start,
 * and a mixed pair keeps the current curve unchanged. The result is a new loop, and the input loop
 * is only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalreRen.GEO;
using Autodesk.Revit.DB.Structure;
namespace KMAPPMaster
{
    #region to delete small curves
    public static class Geogeo
    {
        /// <summary>
        /// Extension method on CurveLoop. At index 0 the loop index can jump by two, so the first
        /// curve and its neighbour may be replaced by one new curve. At later indices each curve
        /// still gets its own pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static CurveLoop RemoveShortCurves(this CurveLoop loop)
        {
            // 0.8 / 304.8 turns 0.8 mm into Revit's internal feet, about 0.0026 ft. Curves at or
            // below that length are dropped before pairing, so if no curve survives, an empty loop
            // is returned.
            List<Curve> crv = loop.Where(curve => curve.ApproximateLength > 0.8 / 304.8).ToList();
            CurveLoop newloop = new CurveLoop();

            for (int i = 0; i < crv.Count; i++)
            {
                // the end of one curve is the start of next
                // (assumes that even if other kinds of curves
                // exist in this loop, we have at least one line)
                var curr = crv[i];
                // With only one surviving curve, that curve is paired with itself.
                var next = (i < crv.Count - 1)
                  ? crv[i + 1] : crv[0];

                // Compares the runtime type name, so arcs, splines and every other non-Line curve
                // count as not lined.
                bool currLined = curr.GetType().Name.Equals("Line");
                bool nextLined = next.GetType().Name.Equals("Line");
                if (!currLined && !nextLined)
                {
                    if (i == 0)
                    {
                        // Replaces a non-line curve here with an Arc. The new arc runs from this
                        // curve's start to the next curve's start and passes through this curve's
                        // old end.
                        Curve arc = curr;
                        newloop.Append(Arc.Create(arc.GetEndPoint(0), next.GetEndPoint(0), arc.GetEndPoint(1)));
                        // Skips the next curve, but only at index 0. Its start is already the
                        // arc's second end.
                        i++;
                        continue;
                    }
                    else
                    {
                        Curve arc = curr;
                        newloop.Append(Arc.Create(arc.GetEndPoint(0), next.GetEndPoint(0), arc.GetEndPoint(1)));
                        // At later indices the next curve is not skipped, so it is handled again
                        // on its own iteration.
                        continue;
                    }
                }
                else if (currLined && nextLined)
                {
                    Line currLine = curr as Line;
                    Line nextLine = next as Line;
                    // o is a corner point that takes its X from one line and its Y from the other,
                    // at the current line's height. For example, X 2 and Y 9 at Z 0 give (2, 9, 0).
                    XYZ o = XYZ.Zero;
                    if (i == 0)
                    {
                        // At index 0 the axis test reads the current line's direction. The later
                        // branch reads the next line's direction instead.
                        if (currLine.Direction.X.IsAlmostEqualTo(0))
                        {
                            if (currLine.GetEndPoint(0).Y.IsAlmostEqualTo(nextLine.GetEndPoint(0).Y))
                            {
                                o = new XYZ(currLine.GetEndPoint(0).X, nextLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                            else
                            {
                                o = new XYZ(currLine.GetEndPoint(0).X, nextLine.GetEndPoint(1).Y, currLine.GetEndPoint(0).Z);
                            }
                        }
                        else
                        {
                            if (currLine.GetEndPoint(0).X.IsAlmostEqualTo(nextLine.GetEndPoint(0).X))
                            {
                                o = new XYZ(nextLine.GetEndPoint(0).X, currLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                            else
                            {
                                o = new XYZ(nextLine.GetEndPoint(1).X, currLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                        }
                        // The new line runs from o to the next line's start, and i++ then leaves
                        // the next line out of this pass.
                        newloop.Append(Line.CreateBound(o, nextLine.GetEndPoint(0)));
                        i++;
                    }
                    else
                    {
                        if (nextLine.Direction.X.IsAlmostEqualTo(0))
                        {
                            if (currLine.GetEndPoint(0).Y.IsAlmostEqualTo(nextLine.GetEndPoint(0).Y))
                            {
                                o = new XYZ(currLine.GetEndPoint(0).X, nextLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                            else
                            {
                                o = new XYZ(currLine.GetEndPoint(0).X, nextLine.GetEndPoint(1).Y, currLine.GetEndPoint(0).Z);
                            }
                        }
                        else
                        {
                            if (currLine.GetEndPoint(0).X.IsAlmostEqualTo(nextLine.GetEndPoint(0).X))
                            {
                                o = new XYZ(nextLine.GetEndPoint(0).X, currLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                            else
                            {
                                o = new XYZ(nextLine.GetEndPoint(1).X, currLine.GetEndPoint(0).Y, currLine.GetEndPoint(0).Z);
                            }
                        }
                        newloop.Append(Line.CreateBound(o, nextLine.GetEndPoint(0)));
                        continue;
                    }

                }
                else
                {
                    // A line next to a non-line is copied as it is.
                    newloop.Append(crv[i]);
                    continue;
                }
            }
            return newloop;
        }
    }
    #endregion
}
