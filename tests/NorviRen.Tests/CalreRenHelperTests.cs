/*
 * Tests for the Revit helper extensions: family loading, tolerance comparisons, element and id
 * checks, enumerable helpers, the command-data wrapper, selection filters, level lists, XYZ
 * sorting and point tests, Clipper-based polygon work, curve-loop cleaning, wall solids,
 * transactions and spatial selection. Model opens a new document from model.json on each call, so
 * changes such as loaded families stay within one test. Several tests depend on that data's fixed
 * ids: walls 200 and 201, levels 1 to 3 and an element type 100. Tests that modify the document
 * either go through ExecuteTransaction or check that a change outside a transaction is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODORRevit;
using CalreRen.GEO;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Document = Autodesk.Revit.DB.Document;

namespace NorviRen.Tests
{
    /// <summary>001_CalreRen's root helpers, BRIRODORRevit, the service proxy, Clipper and GEO.</summary>
    public class CalreRenHelperTests
    {
        private static string Data(string name) => Path.Combine(Path.GetDirectoryName(typeof(CalreRenHelperTests).Assembly.Location), "data", "CalreRenHelpers", name);

        private static Document Model() => new Application().OpenDocumentFile(Data("model.json"));

        // Document and family loading

        [Fact]
        public void FamilyIsLoadedInItsOwnTransactionAndFoundByTypeAfterwards()
        {
            var doc = Model();
            // The family is loaded from Door.rfa. It is then the document's only family, and the
            // wall count is unchanged.
            Family family = doc.GetLoadedFamilyElseLoad(Data("Door.rfa"));
            Assert.Equal("Door", family.Name);
            Assert.Same(family, doc.GetElements<Family>().Single());
            Assert.Equal(2, doc.GetElements<Wall>().Count);
        }

        [Fact]
        public void LoadingOutsideATransactionReportsTheErrorAndReturnsNoFamily()
        {
            var doc = Model();
            var output = new StringWriter();
            var old = Console.Out;
            // Console output is process-wide, so it is captured and restored in the finally block
            // even if the assert fails.
            Console.SetOut(output);
            try
            {
                // With no open transaction, loading returns null and writes a warning to the
                // console, and no family is added.
                Assert.Null(doc.LoadFamilyCheckExist(Data("Door.rfa"), true, true));
            }
            finally
            {
                Console.SetOut(old);
            }
            Assert.Contains("Warning", output.ToString());
            Assert.Empty(doc.GetElements<Family>());
        }

        // Double, element, category and id comparisons; IEnumerable helpers

        [Fact]
        public void DoublesCompareWithAnInclusiveTolerance()
        {
            // 1.1 - 1.0 is 0.10000000000000009 in floating point, so the extra 1e-12 lets the
            // difference fall within the tolerance.
            Assert.True(1.0.IsEqual(1.1, 0.1 + 1e-12));
            Assert.False(1.0.IsEqual(1.2, 0.1));
            // A value equal to the tolerance still counts as zero, so the bound is inclusive.
            Assert.True(0.05.IsZero(0.05));
            Assert.True(1.0.IsLess(2.0));
        }

        [Fact]
        public void ElementsCompareByIdAndDeleteNeedsAnOpenTransaction()
        {
            var doc = Model();
            var wall = doc.GetElement(new ElementId(200));
            // Two separate GetElement calls for id 200 compare equal because the comparison uses
            // the id.
            Assert.True(wall.IsEqual(doc.GetElement(new ElementId(200))));
            Assert.False(wall.Id.IsEqual(null));
            Assert.True(wall.Category.IsEqual(BuiltInCategory.OST_Walls));
            // Deleting with no open transaction throws.
            Assert.Throws<InvalidOperationException>(() => wall.DeleteExt());
        }

        [Fact]
        public void DeletingOutsideATransactionTellsTheCallerAndKeepsTheElements()
        {
            var doc = Model();
            // The exception reaches the caller, and both walls remain in the document.
            Assert.Throws<Autodesk.Revit.Exceptions.ModificationOutsideTransactionException>(() => doc.Deletes(doc.GetElements<Wall>()));
            Assert.Equal(2, doc.GetElements<Wall>().Count);
        }

        [Fact]
        public void EnumerableHelpersCountAndCollectIds()
        {
            var doc = Model();
            var walls = doc.GetElements<Wall>();
            Assert.Equal(2, walls.GetCount());
            Assert.Equal(new[] { 200, 201 }, walls.ToElementIds().Select(i => i.IntegerValue));
            // Only null is reported by IsNullOrEmptyExt: an empty array gives false.
            Assert.False(new int[0].IsNullOrEmptyExt());
            Assert.True(((int[])null).IsNullOrEmptyExt());
        }

        // The command-data wrapper, the exact-type filter, PickElements

        [Fact]
        public void WrapperPublishesTheCommandContextAndAnUnstartedTransaction()
        {
            var doc = Model();
            var uiApp = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(doc) };
            // Constructing the wrapper publishes it as the static Current. Its transaction is
            // created but not started.
            var wrapper = new BrirodorExternalDataWrapper(new ExternalCommandData(uiApp));
            Assert.Same(wrapper, BrirodorExternalDataWrapper.Current);
            Assert.Same(doc, wrapper.Doc);
            Assert.Equal(TransactionStatus.Uninitialized, wrapper.NewTransaction.GetStatus());
        }

        [Fact]
        public void ExactTypeFilterRejectsSubclassesAndReferences()
        {
            var filter = new BrirodorSelectionFilter<Element>();
            var doc = Model();
            // The filter for Element rejects a wall, which shows that an element must match the
            // type argument exactly rather than derive from it.
            Assert.False(filter.AllowElement(doc.GetElement(new ElementId(200))));
            Assert.True(new BrirodorSelectionFilter<Wall>().AllowElement(doc.GetElement(new ElementId(200))));
            Assert.False(filter.AllowReference(null, XYZ.Zero));
        }

        [Fact]
        public void PickElementsReturnsTheFilteredPicksAndNullWhenCancelled()
        {
            var doc = Model();
            var uiApp = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(doc) };
            // The preset selection stands in for the picks. Element 2 is not a wall, so only 200
            // comes back.
            uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(200), new ElementId(2) });
            var picked = uiApp.PickElements("pick walls", new BrirodorSelectionFilter<Wall>());
            Assert.Equal(new[] { 200 }, picked.Select(e => e.Id.IntegerValue));
            uiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId>());
            // An empty selection gives null rather than an empty list.
            Assert.Null(uiApp.PickElements("pick walls"));
        }

        // Level lists, family tree

        [Fact]
        public void LevelsAreListedByElevationWithTrimmedNames()
        {
            var doc = Model();
            var combo = new System.Windows.Forms.ComboBox();
            // Levels come back sorted by elevation (ids 2, 1, 3), and their names are added to the
            // combo trimmed.
            var levels = combo.AddOrderedLevels(doc);
            Assert.Equal(new[] { 2, 1, 3 }, levels.Select(l => l.Id.IntegerValue));
            Assert.Equal(new object[] { "Level 1", "Level 2", "Roof" }, combo.Items.Cast<object>());
            var list = new CheckedListBox();
            Assert.Equal(3, list.AddOrderedLevels(doc).Count);
        }

        [Fact]
        public void FamilyTreeShowsEachFamilyWithItsTypes()
        {
            var doc = Model();
            var family = doc.GetLoadedFamilyElseLoad(Data("Door.rfa"));
            var tree = new TreeView();
            // One node per family, with one child node for each of its types; Door has a single
            // type.
            tree.FillTreeViewByFamily(new[] { family });
            Assert.Equal("Door", tree.Nodes[0].Text);
            Assert.Single(tree.Nodes[0].Nodes);
        }

        // XYZ helpers and XyzComparer

        [Fact]
        public void XyzComparerSortsByTheChosenAxesOrAlongACurve()
        {
            var pts = new List<XYZ> { new XYZ(1, 2, 0), new XYZ(0, 5, 0), new XYZ(1, 1, 0) };
            // XY sorts by X and then by Y: (0,5), (1,1) and (1,2), so the Y values read 5, 1, 2.
            pts.Sort(new XyzComparer(BRIRODORRevit.DirectionEnum.XY));
            Assert.Equal(new[] { 5.0, 1, 2 }, pts.Select(p => p.Y));
            pts.Sort(new XyzComparer(BRIRODORRevit.DirectionEnum.Y));
            Assert.Equal(new[] { 1.0, 2, 5 }, pts.Select(p => p.Y));
            // Points are sorted by distance from the curve's start at (0,5): the points (0,5),
            // (1,2) and (1,1) project at 0, 3 and 4, so the Y values read 5, 2, 1.
            pts.Sort(new XyzComparer(Line.CreateBound(new XYZ(0, 5, 0), new XYZ(0, 0, 0)), true));
            Assert.Equal(new[] { 5.0, 2, 1 }, pts.Select(p => p.Y));
        }

        [Fact]
        public void PointsOnLinesAndArcsAndRotatedVectors()
        {
            var line = Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0));
            Assert.True(BrirodorXYZExtend.IsInLine(new XYZ(5, 0, 0), line));
            // (5, 0.1) lies 0.1 off the line, beyond the 0.05 tolerance.
            Assert.False(BrirodorXYZExtend.IsInLine(new XYZ(5, 0.1, 0), line, 0.05));
            // The arc runs from (1,0,0) to (-1,0,0) through (0,1,0), so that middle point lies on
            // it.
            var arc = Arc.Create(new XYZ(1, 0, 0), new XYZ(-1, 0, 0), new XYZ(0, 1, 0));
            Assert.True(new XYZ(0, 1, 0).IsInCurve(arc, 1e-6));
            Assert.True(XYZ.BasisX.VectorRotate(XYZ.BasisZ, Math.PI / 2).IsAlmostEqualTo(XYZ.BasisY));
            Assert.True(BrirodorXYZExtend.XYZ_Z.IsAlmostEqualTo(XYZ.BasisZ));
        }

        // GEO: points and polygons (Clipper)

        [Fact]
        public void PolygonStateAndOffsetGoThroughClipper()
        {
            var square = new List<XYZ> { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0) };
            // GetStateOfPoint returns 1 for a point inside, 0 for a point outside and -1 for a
            // point on an edge, here (10, 5).
            Assert.Equal(1, square.GetStateOfPoint(new XYZ(5, 5, 0)));
            Assert.Equal(0, square.GetStateOfPoint(new XYZ(15, 5, 0)));
            Assert.Equal(-1, square.GetStateOfPoint(new XYZ(10, 5, 0)));
            // The bounds of -1 and 11 show that an offset of 304.8 moves each edge of the 0 to 10
            // square out by one model unit.
            var grown = square.CreateOffset(304.8);
            Assert.Equal(4, grown.Count);
            Assert.Equal(-1.0, grown.Min(p => p.X), 2);
            Assert.Equal(11.0, grown.Max(p => p.Y), 2);
        }

        [Fact]
        public void ProfileOrientationAndShortSegmentCleaning()
        {
            var ccw = new List<XYZ> { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0) };
            Assert.True(ccw.IsCCW());
            var chain = new List<XYZ> { new XYZ(0, 0, 0), new XYZ(0.0001, 0, 0), new XYZ(10, 0, 0) };
            // The 0.0001-long first segment is removed, leaving two points.
            chain.ClearShortList();
            Assert.Equal(2, chain.Count);
            // Five items split into chunks of two give three chunks: 2, 2 and 1.
            Assert.Equal(3, new List<XYZ>(Enumerable.Repeat(XYZ.Zero, 5)).SplitList(2).Count());
        }

        // GEO: lines, curves and loops

        [Fact]
        public void LineMeetsAPlaneOnlyWhenItsEndsLieOnBothSides()
        {
            var line = Line.CreateBound(new XYZ(0, 0, -1), new XYZ(0, 0, 3));
            // The line runs from z -1 to z 3, so it crosses z = 0 at the origin. A plane at z = 5
            // lies beyond its end, which gives null.
            Assert.True(line.GetIntersectWithPlane(XYZ.Zero, XYZ.BasisZ).IsAlmostEqualTo(XYZ.Zero));
            Assert.Null(line.GetIntersectWithPlane(new XYZ(0, 0, 5), XYZ.BasisZ));
            // (4,3,0) is 3 away from the line along the X axis.
            Assert.Equal(3.0, Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0)).GetDistanceOnPlane(new XYZ(4, 3, 0)));
        }

        private static CurveLoop Loop(params XYZ[] corners)
            => CurveLoop.Create(corners.Select((p, i) => (Curve)Line.CreateBound(p, corners[(i + 1) % corners.Length])).ToList());

        private static void AssertClosedChain(IList<Curve> curves)
        {
            for (var i = 0; i < curves.Count; i++)
                Assert.True(curves[i].GetEndPoint(1).IsAlmostEqualTo(curves[(i + 1) % curves.Count].GetEndPoint(0)));
        }

        [Fact]
        public void RemovingShortCurvesJoinsTheLongOnesWhereShortOnesStartAndEndTheLoop()
        {
            // Six edges, of which the first (from the origin along X) and the last (back down to
            // the origin) are 0.001 long.
            var loop = Loop(XYZ.Zero, new XYZ(0.001, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0), new XYZ(0, 0.001, 0));
            var result = loop.RemoveShortCurves().ToList();
            // Five curves remain, and the chain now starts at (0, 0.001, 0) and still closes.
            Assert.Equal(5, result.Count);
            Assert.True(result[0].GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 0.001, 0)));
            AssertClosedChain(result);
        }

        [Fact]
        public void RemovingAShortFirstCurveClosesTheLoopAfterTheLastLongOne()
        {
            // Four edges, with only the first one short. Four curves still come back, the third
            // starts at (10,10,0), and the chain closes.
            var loop = Loop(XYZ.Zero, new XYZ(0.001, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0));
            var result = loop.RemoveShortCurves().ToList();
            Assert.Equal(4, result.Count);
            Assert.True(result[2].GetEndPoint(0).IsAlmostEqualTo(new XYZ(10, 10, 0)));
            AssertClosedChain(result);
        }

        // GEO: faces, solids and walls

        [Fact]
        public void WallSolidHasSixFacesAndAPointFindsItsFaces()
        {
            var doc = Model();
            var wall = (Wall)doc.GetElement(new ElementId(200));
            // The wall's solid has six faces, and two of them match the normal BasisZ, each with
            // four corner points.
            var solid = wall.GetWallSoild(ViewDetailLevel.Fine);
            Assert.Equal(6, solid.Faces.Size);
            var horizontal = solid.GetNormaEqualPlanarFaceList(XYZ.BasisZ);
            Assert.Equal(2, horizontal.Count);
            Assert.Equal(4, horizontal[0].GetPts().Count);
            // (5,0,10) lies on exactly one of the solid's planar faces; (50,0,10) lies on none.
            Assert.Single(solid.GetPointInPlanarFaceList(new XYZ(5, 0, 10)));
            Assert.Empty(solid.GetPointInPlanarFaceList(new XYZ(50, 0, 10)));
            // A face that the point does not project onto is no match.
            Assert.Equal(0, BRIRODORGeoUtil.GetSelectionFaceBySolid(solid, new XYZ(5, 0, 10)).Project(new XYZ(5, 0, 10)).Distance, 6);
            Assert.Null(BRIRODORGeoUtil.GetSelectionFaceBySolid(solid, new XYZ(50, 0, 10)));
        }

        // GEO: documents, transactions, selection

        [Fact]
        public void ExecuteTransactionCommitsTheActionsChanges()
        {
            var doc = Model();
            var line = Line.CreateBound(XYZ.Zero, new XYZ(0, 5, 0));
            ModelCurve curve = null;
            // The action runs inside the returned transaction, which is committed, and the new
            // model curve can then be read back by its id.
            var trans = doc.ExecuteTransaction("draw", () => curve = line.NewCurve(doc));
            Assert.Equal(TransactionStatus.Committed, trans.GetStatus());
            Assert.Same(curve, doc.GetElement<ModelCurve>(curve.Id));
            Assert.Equal("Level 1", doc.GetElementByName<Level>("Level 1").Name);
        }

        [Fact]
        public void CuboidSelectsTheElementsInItsBoxLessTheExcludedOne()
        {
            var doc = Model();
            var cats = new List<BuiltInCategory> { BuiltInCategory.OST_Walls };
            // A box centred at (5,0,0) with sizes 3 and 5 along the Z direction, limited to walls,
            // holds only wall 200.
            var found = SpaceSelection.GetElementsByCuboid(doc, new XYZ(5, 0, 0), 3, 5, XYZ.BasisZ, cats);
            Assert.Equal(new[] { 200 }, found.Select(e => e.Id.IntegerValue));
            // Passing the Wall type and excluding id 200 removes the one wall found, so the result
            // is empty.
            Assert.Empty(SpaceSelection.GetElementsByCuboid(doc, new XYZ(5, 0, 0), 3, 5, XYZ.BasisZ, cats, typeof(Wall), new ElementId(200)));
        }

        [Fact]
        public void DelegateFilterAsksItsFunctions()
        {
            // The element function accepts walls. The reference function only looks at the point,
            // so a null reference is accepted as input and the origin's Z of 0 gives false.
            var filter = new CalreRen.GEO.SelectionFilter(e => e is Wall, (r, p) => p.Z > 0);
            var doc = Model();
            Assert.True(filter.AllowElement(doc.GetElement(new ElementId(200))));
            Assert.False(filter.AllowReference(null, XYZ.Zero));
        }

        // Geometry, element and family helpers

        [Fact]
        public void APointOnAnEllipseIsOnTheCurve()
        {
            // A half ellipse with radius 4 along X, running from parameter 0 to π, so its start
            // point is (4,0,0).
            var ellipse = Ellipse.CreateCurve(XYZ.Zero, 4, 2, XYZ.BasisX, XYZ.BasisY, 0, Math.PI);
            Assert.True(new XYZ(4, 0, 0).IsInCurve(ellipse, 1e-6));
        }

        [Fact]
        public void AllElementsAreInstancesUnlessTypesAreAskedFor()
        {
            var doc = Model();
            // By default element types are left out, and passing false includes them, such as
            // element 100.
            Assert.DoesNotContain(doc.GetAllElements(), e => e is ElementType);
            Assert.Contains(doc.GetAllElements(false), e => e.Id.IntegerValue == 100);
        }

        [Fact]
        public void ALoadedFamilyIsFoundByItsFilePath()
        {
            var doc = Model();
            var family = doc.GetLoadedFamilyElseLoad(Data("Door.rfa"));
            // The second path differs from the first in its folder, yet the family already loaded
            // comes back instead of a new one.
            Assert.Same(family, doc.GetLoadedFamilyElseLoad(@"C:\lib\Door.rfa"));
        }

        [Fact]
        public void ALineCrossingAPlaneMeetsItOnThePlane()
        {
            var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero);
            Assert.True(Line.CreateBound(new XYZ(0, 0, 3), new XYZ(0, 0, -1)).GetIntersectWithPlane(plane).IsAlmostEqualTo(XYZ.Zero));
            // The same meeting point comes back whichever end of the line is above the plane.
            Assert.True(Line.CreateBound(new XYZ(0, 0, -1), new XYZ(0, 0, 3)).GetIntersectWithPlane(plane).IsAlmostEqualTo(XYZ.Zero));
        }

        [Fact]
        public void CollinearVerticalLinesInAnyOrderMergeIntoOne()
        {
            var lines = new List<Line> { Line.CreateBound(new XYZ(0, 5, 0), new XYZ(0, 10, 0)), Line.CreateBound(XYZ.Zero, new XYZ(0, 5, 0)) };
            // The two segments, given out of order, join into one line from (0,0) to (0,10), 10
            // long.
            lines.CleanLines();
            Assert.Single(lines);
            Assert.Equal(10.0, lines[0].Length, 6);
        }

        [Fact]
        public void CollinearSlopedLinesMergeIntoOneAndAParallelOneStaysApart()
        {
            var lines = new List<Line> { Line.CreateBound(new XYZ(2, 1, 0), new XYZ(4, 2, 0)), Line.CreateBound(XYZ.Zero, new XYZ(2, 1, 0)), Line.CreateBound(new XYZ(0, 1, 0), new XYZ(2, 2, 0)) };
            // (0,0)-(2,1) and (2,1)-(4,2) join into (0,0)-(4,2), which has length √(16+4) = √20.
            // (0,1)-(2,2) is parallel but offset, so it stays a separate line.
            lines.CleanLines();
            Assert.Equal(2, lines.Count);
            Assert.Equal(Math.Sqrt(20), lines[0].Length, 6);
        }
    }
}
