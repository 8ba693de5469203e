/*
 * Works on CurveLoop geometry. GetCurveLoopPoints lists the distinct endpoints of a loop.
 * RemoveShortCurves drops curves no longer than MinCurveLength and closes the gaps they leave. To
 * do this it first checks whether the first and last curves are short and collects the long curves
 * in order. It then rebuilds the loop from lines, arcs and closing lines, depending on which ends
 * were short.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class CurveLoopExtension
{
    private const double MinCurveLength = 0.0026246719160104987;

    /// <summary>
    ///     获取曲线环组成的点
    /// </summary>
    /// <param name="cvloop"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<XYZ> GetCurveLoopPoints(this CurveLoop cvloop)
    {
        var ptlist = new List<XYZ>();
        // Endpoints are added in order of first appearance. A point within 0.0001 on every axis of
        // a point already listed is skipped, so a closed loop of four lines gives its four
        // corners.
        foreach (Curve cur in cvloop)
        {
            if (cur is Line line)
            {
                if (!ptlist.Any(p => p.IsLocAlmostEqualTo(line.GetEndPoint(0)))) ptlist.Add(line.GetEndPoint(0));

                if (!ptlist.Any(p => p.IsLocAlmostEqualTo(line.GetEndPoint(1)))) ptlist.Add(line.GetEndPoint(1));
            }
            else
            {
                if (!ptlist.Any(p => p.IsLocAlmostEqualTo(cur.GetEndPoint(0)))) ptlist.Add(cur.GetEndPoint(0));

                if (!ptlist.Any(p => p.IsLocAlmostEqualTo(cur.GetEndPoint(1)))) ptlist.Add(cur.GetEndPoint(1));
            }
        }

        return ptlist;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static CurveLoop RemoveShortCurves(this CurveLoop loop)
    {
        List<Curve> translateCurves = new List<Curve>();
        List<XYZ> badPoints = new List<XYZ>();
        CurveLoop translatedLoop = new CurveLoop();
        var startPointBadCheck = false;
        var endPointBadCheck = false;
        var allBad = true;
        Curve start = loop.First();
        Curve end = loop.Last();
        // badEnd also requires the last curve's end to meet the first curve's start, as it does in
        // a closed loop.
        var badStart = start.ApproximateLength <= MinCurveLength;
        XYZ startPoint = start.GetEndPoint(0);
        XYZ endPoint = end.GetEndPoint(1);
        var badEnd =
            endPoint.DistanceTo(startPoint) <= MinCurveLength &&
            end.ApproximateLength <= MinCurveLength;
        // Long curves are kept in order, and for each short curve only its start point is
        // recorded. startPointBadCheck and endPointBadCheck become true when a later long curve
        // starts or ends at such a recorded point.
        foreach (Curve curve in loop)
            if (curve.ApproximateLength > MinCurveLength)
            {
                XYZ p1 = curve.GetEndPoint(0), p2 = curve.GetEndPoint(1);
                if (badPoints.Exists(v => p1.IsLocAlmostEqualTo(v))) startPointBadCheck = true;

                if (badPoints.Exists(v => p2.IsLocAlmostEqualTo(v))) endPointBadCheck = true;

                allBad = false;
                translateCurves.Add(curve);
            }
            else
            {
                badPoints.Add(curve.GetEndPoint(0));
            }

        // When every curve is short, nothing is rebuilt and the loop is returned as it is.
        if (allBad) return loop;

        // 首尾都不短
        if (!badStart && !badEnd)
        {
            // When the first and last curves are both long, the result is a copy of the input loop
            // and is not built from translateCurves.
            translatedLoop = CurveLoop.CreateViaCopy(loop);
        }
        // 首尾都短
        else if (badStart && badEnd)
        {
            // Both ends are short, so the first long curve is preceded by a line from the end of
            // the last long curve to its start.
            Curve lastCurve = translateCurves.Last();
            // n counts the curves already appended, so n == 1 marks the first long curve.
            var n = 1;
            foreach (Curve curve in translateCurves)
                if (curve.IsBound)
                {
                    // 第一个加尾
                    if (curve.Equals(translateCurves.First()))
                    {
                        // This is the closing line. With curves a (short), B, C, d (short), the
                        // output is a line from the end of C to the start of B, then B, then C.
                        translatedLoop.Append(Line.CreateBound(lastCurve.GetEndPoint(1), curve.GetEndPoint(0)));
                    }

                    // A bound curve is appended as a Line through its two endpoints.
                    translatedLoop.Append(
                        Line.CreateBound(curve.GetEndPoint(0), curve.GetEndPoint(1)));
                    n++;
                }
                else
                {
                    // A curve that is not bound is cast to Arc and rebuilt through its start, its
                    // normalized midpoint and its end. For the first long curve, the end of the
                    // last long curve is used as the third point instead.
                    List<XYZ> points = new List<XYZ>();
                    if (n != 1)
                    {
                        points.Add(curve.GetEndPoint(0));
                        points.Add(
                            ((Arc)curve).Evaluate(0.5, true));
                        points.Add(curve.GetEndPoint(1));
                        n++;
                    }
                    else
                    {
                        points.Add(curve.GetEndPoint(0));
                        points.Add(
                            ((Arc)curve).Evaluate(0.5, true));
                        points.Add(lastCurve.GetEndPoint(1));
                        n++;
                    }

                    // Arc.Create takes the two ends first and the point on the arc last, which is
                    // why the order is points[0], points[2], points[1].
                    translatedLoop.Append(Arc.Create(points[0], points[2], points[1]));
                }
        }
        else
        {
            // Here exactly one of the ends is short. Closing lines are added only where a long
            // curve touched a recorded short-curve start.
            var n = 1;
            int count = translateCurves.Count;
            for (var i = 0; i < count; i++)
                if (translateCurves[i].IsBound)
                {
                    // 第一个加尾
                    if (translateCurves[i].Equals(translateCurves.First()))
                        if (startPointBadCheck)
                            translatedLoop.Append(Line.CreateBound(translateCurves.Last().GetEndPoint(1),
                                translateCurves[i].GetEndPoint(0)));

                    translatedLoop.Append(
                        Line.CreateBound(translateCurves[i].GetEndPoint(0), translateCurves[i].GetEndPoint(1)));

                    // 最后一条后加首
                    if (translateCurves[i].Equals(translateCurves.Last()))
                        if (endPointBadCheck)
                            translatedLoop.Append(Line.CreateBound(translateCurves[i].GetEndPoint(1),
                                translateCurves.First().GetEndPoint(0)));

                    n++;
                }
                else
                {
                    var points = new List<XYZ>();
                    // n exceeds 1 only after a curve at a lower index has been appended, so i - 1
                    // is a valid index here.
                    if (n != 1)
                    {
                        points.Add(translateCurves[i - 1].GetEndPoint(1));
                        points.Add(((Arc)translateCurves[i]).Evaluate(0.5, true));
                        points.Add(translateCurves[i].GetEndPoint(1));
                        n++;
                    }
                    else
                    {
                        // For the first long curve, the arc runs from the last long curve's end to
                        // the end of translateCurves[0].
                        points.Add(translateCurves.Last().GetEndPoint(1));
                        points.Add(((Arc)translateCurves[i]).Evaluate(0.5, true));
                        points.Add(translateCurves[0].GetEndPoint(1));
                        n++;
                    }

                    translatedLoop.Append(Arc.Create(points[0], points[2], points[1]));
                }
        }

        return translatedLoop;
    }
}
