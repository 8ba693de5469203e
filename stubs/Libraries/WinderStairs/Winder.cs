// Replaces Revit.SDK.Samples.WinderStairs.CS (the Revit SDK's winder stairs sample, not served by any registry): the single winder that MellaLia's WinderOptions makes, written from the form's fields.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace Revit.SDK.Samples.WinderStairs.CS
{
    /// <summary>
    /// 转角楼梯: the names the winder stairs give their styles.
    /// </summary>
    public class Winder
    {
        /// <summary>The stairs subcategory the winder's platform lines are drawn in.</summary>
        public static string Bcsx = "Bcsx";
    }

    /// <summary>
    /// 单跑转角楼梯 (single winder): one sketched run whose walking line goes along AB, turns at B and goes
    /// along BC, from the base level to the top level (each with its offset). It takes as many risers as
    /// the height needs at no more than the maximum riser height, shares the walking line equally among
    /// the treads, and fans the risers near the corner out from the inside corner.
    /// </summary>
    public class SWinder : Winder
    {
        public Line LineAB { get; set; }
        public Line LineBC { get; set; }
        public Level BaseLevel { get; set; }
        public Level TopLevel { get; set; }
        public double BaseOffset { get; set; }
        public double TopOffset { get; set; }
        public double RunWidth { get; set; }
        public double MaxRiserHeight { get; set; }

        public int RiserNumber { get; private set; }
        public double RiserHeight { get; private set; }
        public double TreadDepth { get; private set; }
        public List<Curve> Risers { get; } = new List<Curve>();

        /// <summary>Makes the stairs and returns its id.</summary>
        public ElementId Create(Document document)
        {
            double height = TopLevel.Elevation + TopOffset - BaseLevel.Elevation - BaseOffset;
            RiserNumber = (int)Math.Ceiling(height / MaxRiserHeight - 1e-9);
            if (RiserNumber < 2)
            {
                throw new InvalidOperationException("The top level must lie at least two risers above the base level.");
            }
            RiserHeight = height / RiserNumber;
            XYZ a = LineAB.GetEndPoint(0), b = LineAB.GetEndPoint(1), t1 = (b - a).Normalize(), t2 = LineBC.Direction;
            XYZ c = b + t2 * LineBC.Length, n1 = XYZ.BasisZ.CrossProduct(t1), n2 = XYZ.BasisZ.CrossProduct(t2);
            double half = RunWidth / 2, inside = t1.CrossProduct(t2).Z > 0 ? 1 : -1, length1 = a.DistanceTo(b);
            // The inside corner lies half the width off both legs; risers within its reach of B fan out from it.
            XYZ toInner = (n1 + n2) * (inside * half / (1 + n1.DotProduct(n2)));
            XYZ inner = b + toInner, outer = b - toInner;
            double reach = Math.Abs(toInner.DotProduct(t1));
            TreadDepth = (length1 + LineBC.Length) / (RiserNumber - 1);
            Risers.Clear();
            for (int i = 0; i < RiserNumber; i++)
            {
                double s = i * TreadDepth;
                XYZ p = s <= length1 ? a + t1 * s : b + t2 * (s - length1), n = s <= length1 ? n1 : n2;
                if (Math.Abs(s - length1) >= reach)
                {
                    Risers.Add(Line.CreateBound(p - n * half, p + n * half));
                    continue;
                }
                XYZ u = (p - inner).Normalize();
                double across = Math.Min(Across(u, n1 * -inside), Across(u, n2 * -inside)) * RunWidth;
                Risers.Add(Line.CreateBound(inner, inner + u * across));
            }
            var boundary = new List<Curve>
            {
                Line.CreateBound(a + n1 * (inside * half), inner), Line.CreateBound(inner, c + n2 * (inside * half)),
                Line.CreateBound(a - n1 * (inside * half), outer), Line.CreateBound(outer, c - n2 * (inside * half))
            };
            ElementId stairsId;
            using (StairsEditScope scope = new StairsEditScope(document, "Winder"))
            {
                stairsId = scope.Start(BaseLevel.Id, TopLevel.Id);
                using (Transaction transaction = new Transaction(document, "Winder"))
                {
                    transaction.Start();
                    Element stairs = document.GetElement(stairsId);
                    stairs.get_Parameter(BuiltInParameter.STAIRS_BASE_OFFSET).Set(BaseOffset);
                    stairs.get_Parameter(BuiltInParameter.STAIRS_TOP_OFFSET).Set(TopOffset);
                    StairsRun.CreateSketchedRun(document, stairsId, 0, boundary, Risers, new List<Curve> { Line.CreateBound(a, b), Line.CreateBound(b, c) });
                    transaction.Commit();
                }
                scope.Commit(new KeepWarnings());
            }
            return stairsId;
        }

        /// <summary>How many run widths the direction travels to cross from the inside edge to the outside one.</summary>
        private static double Across(XYZ direction, XYZ outward)
        {
            double along = direction.DotProduct(outward);
            return along > 1e-9 ? 1 / along : double.MaxValue;
        }

        private class KeepWarnings : IFailuresPreprocessor
        {
            public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor) => FailureProcessingResult.Continue;
        }
    }
}
