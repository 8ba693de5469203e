/*
 * Exercises the AutoSpotDimension add-in and the Dim helper library against documents loaded from
 * JSON files beside the test assembly, together with hand-built geometry. Open, RunCopySpotType,
 * RunAutoSpot and InTransaction give every test a fresh document, a command run or a committed
 * edit, so no test sees another's changes. The command tests pick an element through the UI
 * document's selection, run the code, and then read parameters, types and spot locations back from
 * the document. The geometry tests build lines, arcs, boxes and square polygons with known numbers
 * and check the intersections, splits and containment results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AutoSpotDimensionAddin;
using AutoSpotDimensionAddin.Algorithm;
using AutoSpotDimensionAddin.CurveUtility;
using AutoSpotDimensionAddin.CurveUtility.IntersectionUtility;
using AutoSpotDimensionAddin.RevitTopologySuite;
using Dim;
using Xunit;

namespace NorviRen.Tests
{
    public class AutoSpotDimensionTests
    {
        /// <summary>
        /// Loads a named file from data/AutoSpotDimension under the test run's base directory; each
        /// call returns a new document, so edits in one test never reach another.
        /// </summary>
        private static Document Open(string name = "spot.json")
        {
            return new Application().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "AutoSpotDimension", name));
        }

        /// <summary>
        /// Builds a UI application whose active document wraps doc, selects exactly one element id,
        /// and runs the copy command with an empty message and element set, returning the command's
        /// Result.
        /// </summary>
        private static Result RunCopySpotType(Document doc, int pickId, out string message)
        {
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            uiapp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(pickId) });
            message = "";
            return new CmdCopySpotDimensionType().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        /// <summary>
        /// Document edits need an open transaction. If action throws, the using block disposes the
        /// transaction without committing it.
        /// </summary>
        private static void InTransaction(Document doc, Action action)
        {
            using (var t = new Transaction(doc, "test"))
            {
                t.Start();
                action();
                t.Commit();
            }
        }

        [Fact]
        public void CopySpotDimensionTypeSetsTheDroppedSlabSuffixOnTheCopyTypeAndSucceeds()
        {
            var doc = Open();
            // Picking element 220 succeeds. After that, type 111's individual elevation text holds
            // the suffix, while base type 110 keeps an empty one.
            Assert.Equal(Result.Succeeded, RunCopySpotType(doc, 220, out _));
            Assert.Equal("_降板", doc.GetElement(new ElementId(111)).get_Parameter(BuiltInParameter.SPOT_ELEV_IND_ELEVATION).AsString());
            Assert.Equal("", doc.GetElement(new ElementId(110)).get_Parameter(BuiltInParameter.SPOT_ELEV_IND_ELEVATION).AsString());
        }

        [Fact]
        public void CopySpotDimensionTypeCancelsOnOtherPicksAndFailsWithoutTheBaseType()
        {
            var doc = Open();
            // Picking 210 cancels. Once type 110 is renamed, the command no longer finds its base
            // type by name and reports Failed.
            Assert.Equal(Result.Cancelled, RunCopySpotType(doc, 210, out _));
            InTransaction(doc, () => doc.GetElement(new ElementId(110)).Name = "Other");
            Assert.Equal(Result.Failed, RunCopySpotType(doc, 220, out _));
        }

        [Fact]
        public void SpotLookupsFindLevelsFloorsPlansAndTypes()
        {
            var doc = Open();
            var utils = new AutoSpotDimensionAddin.FilterUtils(doc);
            var levels = utils.CollectLevels();
            Assert.Equal(new[] { "Level 1", "Level 2" }, levels.Select(l => l.Name));
            Assert.Equal(3, utils.CollectFloors().Count);
            var plan = utils.SelectViewPlan(levels[0]);
            Assert.Equal("Level 1", plan.Name);
            // Of the three floors in the document, only Slab 1 and Slab 3 belong to Level 1 and
            // its plan.
            Assert.Equal(new[] { "Slab 1", "Slab 3" }, utils.CollectFloors(levels[0], plan).Select(f => f.Name));
            // Types are matched by exact name: the known name gives id 110, and an unknown name
            // gives null rather than throwing.
            Assert.Equal(110, utils.SelectSpotDimensionType("三角形(相对)").Id.IntegerValue);
            Assert.Null(utils.SelectSpotDimensionType("none"));
        }

        private static List<SpotDimension> RunAutoSpot(Document doc, IntermediateData data, params int[] selected)
        {
            var uidoc = new UIDocument(doc);
            uidoc.Selection.SetElementIds(selected.Select(i => new ElementId(i)).ToList());
            // Element 220 exists before the run, so it is excluded from the result. The list then
            // holds only the spots this run created, in collector order.
            var before = doc.GetElement(new ElementId(220));
            // A negative return means the run failed, as the missing-type case expects -1.
            Assert.True(new AutoSpotDimension(uidoc).Execute(data) >= 0);
            return new FilteredElementCollector(doc).OfClass(typeof(SpotDimension)).Cast<SpotDimension>().Where(s => s != before).ToList();
        }

        [Fact]
        public void AutoSpotDimensionMarksTheTopOfEveryFloorInItsLevelPlan()
        {
            var doc = Open();
            var spots = RunAutoSpot(doc, new IntermediateData { RangeType = RangeType.EntireProject });
            // One spot is placed per floor top in the entire project. The first two spots go in
            // view 300 and the third in 301, and all use type 110.
            Assert.Equal(new[] { "(5, 5, -0.164042)", "(25, 5, 0)", "(5, 5, 13.12336)" }, spots.Select(s => ((LocationPoint)s.Location).Point.ToString()));
            Assert.Equal(new[] { 300, 300, 301 }, spots.Select(s => s.OwnerViewId.IntegerValue));
            Assert.All(spots, s => Assert.Equal(110, s.GetTypeId().IntegerValue));
        }

        [Fact]
        public void AutoSpotDimensionKeepsToTheRangeAndGivesDroppedSlabsTheirType()
        {
            // With default data, the spots reference floors 200 and 202. With CurrentSelection,
            // only selected floor 201 gets a spot and the other selected id is ignored. Asking
            // only for lower floors with relative elevation gives a single spot of type 111.
            Assert.Equal(new[] { 200, 202 }, RunAutoSpot(Open(), new IntermediateData()).Select(s => s.References.get_Item(0).ElementId.IntegerValue));
            Assert.Equal(new[] { 201 }, RunAutoSpot(Open(), new IntermediateData { RangeType = RangeType.CurrentSelection }, 201, 210).Select(s => s.References.get_Item(0).ElementId.IntegerValue));
            var dropped = Assert.Single(RunAutoSpot(Open(), new IntermediateData { IsOnlyLowerFloor = true, IsRelative = true }));
            Assert.Equal(111, dropped.GetTypeId().IntegerValue);
            var doc = Open();
            InTransaction(doc, () => doc.GetElement(new ElementId(110)).Name = "Other");
            // Without a type named like 110's original name, Execute gives up with -1.
            Assert.Equal(-1, new AutoSpotDimension(new UIDocument(doc)).Execute(new IntermediateData()));
        }

        [Fact]
        public void NeighbourSearchesPairOverlappingBoxesInPlanAndIn3D()
        {
            // OutBBox is filled by merging each corner point, so the outer box spans x..x+2 on
            // every axis.
            AabbdataThreeD Box(double x)
            {
                var box = new AabbdataThreeD(new[] { new XYZ(x, 0, 0), new XYZ(x + 2, 2, 2) });
                foreach (var p in box.ThisPoints) box.OutBBox.Merge(p);
                return box;
            }
            var a = Box(0);
            var b = Box(1);
            var c = Box(10);
            // Boxes at x 0–2 and 1–3 overlap over x 1–2, while the box at x 10–12 meets neither.
            // Both the plan search and the octree search must give a↔b and an empty list for c.
            var plan = TreeSearchUtility.NearSearch(new List<AabbdataThreeD> { a, b, c });
            var space = TreeSearchUtility.NearSearchOctree(new List<AabbdataThreeD> { a, b, c });
            foreach (var result in new[] { plan, space })
            {
                Assert.Equal(new[] { b }, result[a]);
                Assert.Equal(new[] { a }, result[b]);
                Assert.Empty(result[c]);
            }
        }

        [Fact]
        public void FastCurveIntersectionPairsOnlyCurvesWhoseBoxesMeet()
        {
            var cross1 = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 10, 0));
            var cross2 = Line.CreateBound(new XYZ(0, 10, 0), new XYZ(10, 0, 0));
            var far = Line.CreateBound(new XYZ(50, 50, 0), new XYZ(60, 50, 0));
            var pairs = FastCurveIntersectionUtility.FastCurveIntersection(new List<Curve> { cross1, cross2, far });
            var pair = Assert.Single(pairs);
            // Pair order is not fixed, so both sides are sorted by hash code before they are
            // compared.
            Assert.Equal(new Curve[] { cross1, cross2 }.OrderBy(x => x.GetHashCode()), new[] { pair.IntersectionCurveFirst, pair.IntersectionCurveSecond }.OrderBy(x => x.GetHashCode()));
        }

        [Fact]
        public void CurveMathSplitsMovesAndAdjustsCurves()
        {
            var line = Line.CreateBound(new XYZ(0, 0, 3), new XYZ(10, 0, 3));
            // A 10-long line split into chords of at most 4 gives 4, 4 and a 2 remainder.
            var chords = CurveUtilityMethod.SplitOneCurve(line, 4);
            Assert.Equal(new[] { 4.0, 4.0, 2.0 }, chords.Select(c => Math.Round(c.Length, 6)));
            Assert.Equal(0, CurveUtilityMethod.TransformCurveAtZAixs(line, 0).GetEndPoint(0).Z, 9);
            // A near point 2 beyond the end at (10,0,3) is expected to become the new second
            // endpoint.
            var adjusted = CurveUtilityMethod.AdjustLineToNearPoint(line, new XYZ(12, 0, 3));
            Assert.True(adjusted.GetEndPoint(1).IsAlmostEqualTo(new XYZ(12, 0, 3)));
        }

        [Fact]
        public void PlanPolygonsRelateAndIntersectAtZeroHeight()
        {
            RevitPolygonDataBean Square(double x0, double size, double z)
            {
                var p = new[] { new XYZ(x0, 0, z), new XYZ(x0 + size, 0, z), new XYZ(x0 + size, size, z), new XYZ(x0, size, z) };
                var loop = CurveLoop.Create(Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(p[i], p[(i + 1) % 4])).ToList());
                return new RevitPolygonDataBean(loop, new List<CurveLoop>());
            }
            var utility = typeof(CurveUtilityMethod).Assembly.GetType("AutoSpotDimensionAddin.CurveUtility.PolygonUtility");
            // PolygonUtility is found by its full name and called with both public and non-public
            // static binding, so the call works whatever the class's access level.
            object Call(string name, params object[] args) => utility.GetMethod(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(null, args);

            // The squares at z 5 and z 0 overlap in plan (x 5–10), so they relate. A square
            // starting at x 10 only touches the first along an edge, which the test treats as no
            // intersection.
            Assert.True((bool)Call("IfTwoZIntersectionNoneZ", Square(0, 10, 5), Square(5, 10, 0)));
            Assert.False((bool)Call("IfTwoZIntersectionNoneZ", Square(0, 10, 5), Square(10, 10, 0)));
            var inter = Assert.Single((List<RevitPolygonDataBean>)Call("GetIntersectionPolygonNoneZ", Square(0, 10, 5), Square(5, 10, 0)));
            var points = inter.DDRegion.CurveRegion.Select(c => c.GetEndPoint(0)).ToList();
            // The shoelace formula over the start points gives the area. The overlap is x 5–10 by
            // y 0–10, which is 50, and every point is flattened to z 0.
            Assert.Equal(50, Math.Abs(points.Select((p, i) => p.X * points[(i + 1) % points.Count].Y - points[(i + 1) % points.Count].X * p.Y).Sum()) / 2, 6);
            Assert.All(points, p => Assert.Equal(0, p.Z));
            var diff = Assert.Single((List<RevitPolygonDataBean>)Call("GetDifferencePolygonNoneZ", Square(0, 10, 0), Square(5, 10, 0)));
            // Square 0–10 minus square 5–15 leaves the rectangle x 0–5 by y 0–10, with four edges.
            Assert.Equal(4, diff.DDRegion.CurveRegion.Count());
        }

        [Fact]
        public void DimDocumentQueryListsDimensionTypesMissingFromTheDocument()
        {
            var doc = Open("plain.json");
            var source = Open();
            // The plain document lacks both spot types of the source, so both names are listed.
            // Called on the source with no argument, the list is empty.
            Assert.Equal(new[] { "三角形(相对)", "三角形(相对)_降板" }, doc.GetDimtypeList(source).Select(t => t.Name));
            Assert.Empty(source.GetDimtypeList());
        }

        [Fact]
        public void DimBoxesGiveTheirSolidCentreAndContainedPoints()
        {
            var box = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(2, 4, 6) };
            // A 2×4×6 box gives a volume of 48 and a centre at (1,2,3).
            Assert.Equal(48, box.ToSolid().Volume, 6);
            Assert.True(box.Center().IsAlmostEqualTo(new XYZ(1, 2, 3)));
            // A point 0.05 past Max.X still counts as contained, but one 0.2 past does not, so the
            // tolerance lies between the two.
            Assert.True(box.ContainPt(new XYZ(2.05, 0, 6)));
            Assert.False(box.ContainPt(new XYZ(2.2, 0, 0)));
        }

        [Fact]
        public void DimFiltersSelectWallsDoorsAndColumns()
        {
            var doc = Open();
            List<string> Names(ElementFilter f) => new FilteredElementCollector(doc).WherePasses(f).Select(e => e.Name).ToList();
            Assert.Equal(new[] { "Generic - 200mm" }, Names(Dim.FilterUtils.WallFilter()));
            Assert.Equal(new[] { "Generic - 200mm" }, Names(Dim.FilterUtils.WallOrColumnFilter()));
            Assert.Equal(new[] { "Door" }, Names(Dim.FilterUtils.InstanceFilter()));
            Assert.Equal(new[] { "Door" }, Names(Dim.FilterUtils.AbnormityColumnFilter()));
            Assert.Empty(Names(Dim.FilterUtils.ColumnFilter()));
        }

        [Fact]
        public void DimUnitsAndViewsConvertAndSetThePlanes()
        {
            // 304.8 millimetres make one foot, in both directions.
            Assert.Equal(1, 304.8.ToFeet(), 9);
            Assert.Equal(304.8, 1.0.ToMM(), 9);
            var doc = Open();
            var plan = (ViewPlan)doc.GetElement(new ElementId(301));
            // The cut plane is expected to sit 4 above 13.12336, and the view plane's origin to
            // sit at that same height.
            Assert.Equal(13.12336 + 4, plan.CutPlanElevation(), 6);
            Assert.Equal(plan.CutPlanElevation(), plan.ViewPlane().Origin.Z, 9);
            InTransaction(doc, () => plan.SetDefaultSketchPlane());
            Assert.NotNull(plan.SketchPlane);
        }

        [Fact]
        public void DimSequencesPickTheExtremesAndJoin()
        {
            var items = new[] { "bb", "a", "ccc", "dd" };
            Assert.Equal("ccc", items.MaxItem(s => s.Length));
            Assert.Equal("a", items.MinItem(s => s.Length));
            Assert.Null(new string[0].MaxItem(s => s.Length));
            // With no separator, ShowFormat just concatenates the projected strings in order.
            Assert.Equal("bbacccdd", items.ShowFormat(s => s));
        }

        [Fact]
        public void DimPointIsInATriangleOnlyBetweenItsSlopedSidesAndAboveItsBase()
        {
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(5, 10, 0) };
            var triangle = CurveLoop.Create(corners.Select((p, i) => (Curve)Line.CreateBound(p, corners[(i + 1) % 3])).ToList());
            // For the triangle (0,0),(10,0),(5,10): at y 6, the sloped sides are at x 3 and x 7.
            // So (2,6) lies left of the left side, (8,6) right of the right side, and (3,-1) below
            // the base.
            Assert.True(Dim.XYZExt.IsInCurveLoop(new XYZ(3, 3, 0), triangle));
            Assert.False(Dim.XYZExt.IsInCurveLoop(new XYZ(2, 6, 0), triangle));
            Assert.False(Dim.XYZExt.IsInCurveLoop(new XYZ(8, 6, 0), triangle));
            Assert.False(Dim.XYZExt.IsInCurveLoop(new XYZ(3, -1, 0), triangle));
        }

        [Fact]
        public void FastCurveIntersectionKeepsOnlyCurvesThatMeetWithTheirCrossingPoint()
        {
            var cross1 = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 10, 0));
            var cross2 = Line.CreateBound(new XYZ(0, 10, 0), new XYZ(10, 0, 0));
            // The line from (0,1) to (4,5) runs parallel to cross1 and would meet cross2 only at x
            // 4.5, past its end. Its box overlaps the others, but it must not be paired, and the
            // crossing pair meets at (5,5).
            var near = Line.CreateBound(new XYZ(0, 1, 0), new XYZ(4, 5, 0));
            var pair = Assert.Single(FastCurveIntersectionUtility.FastCurveIntersection(new List<Curve> { cross1, cross2, near }));
            Assert.DoesNotContain(near, new[] { pair.IntersectionCurveFirst, pair.IntersectionCurveSecond });
            Assert.True(Assert.Single(pair.IntersectionCurveFirstResult).IsAlmostEqualTo(new XYZ(5, 5, 0)));
        }

        [Fact]
        public void FastCurveIntersectionGivesWhereCurvesPassingCloseComeClosest()
        {
            var diagonal = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 10, 0));
            // This segment lies on x+y=10 and stops about 0.0006 short of the diagonal. The pair
            // is still expected, with a point within 0.001 of (5,5).
            var shortOfIt = Line.CreateBound(new XYZ(10, 0, 0), new XYZ(5.0004, 4.9996, 0));
            var pair = Assert.Single(FastCurveIntersectionUtility.FastCurveIntersection(new List<Curve> { diagonal, shortOfIt }));
            Assert.True(Assert.Single(pair.IntersectionCurveFirstResult).DistanceTo(new XYZ(5, 5, 0)) < 0.001);
        }

        [Fact]
        public void PointOnALineBeyondItsFirstFootIsOnTheCurve()
        {
            var line = Line.CreateBound(new XYZ(0, 0, 3), new XYZ(10, 0, 3));
            Assert.True(CurveUtilityMethod.IfPointOnCurve(line, new XYZ(5, 0, 3)));
        }

        [Fact]
        public void ExtendedArcReachesALineThatItStopsShortOf()
        {
            // A radius-10 arc about the origin runs from (10,0) to (0,10) through 45 degrees.
            // Extended, its circle meets x=-1 near y 9.95, inside the line's 5–15 span, so both
            // curves are expected in one group.
            var arc = Arc.Create(new XYZ(10, 0, 0), new XYZ(0, 10, 0), new XYZ(10 * Math.Cos(Math.PI / 4), 10 * Math.Sin(Math.PI / 4), 0));
            var line = Line.CreateBound(new XYZ(-1, 5, 0), new XYZ(-1, 15, 0));
            var groups = AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite.CurveGroupManger.GroupCurvesByIntersection(
                new List<AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite.ICurveGeter>
                {
                    new AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite.CurveGeterBean { UseCurve = arc },
                    new AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite.CurveGeterBean { UseCurve = line }
                }, 2);
            Assert.Equal(2, Assert.Single(groups).Count);
        }
    }
}
