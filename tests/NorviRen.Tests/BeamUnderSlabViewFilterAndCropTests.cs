/*
 * Tests three tools against JSON fixture models: the beam-under-slab command, the view-filter copy
 * form with its helper CopyFilterTool, and wall cropping by lines. Open loads a fixture, makes it
 * the active document and sets ExternalEvent.Host. Run then replaces the selection with the given
 * element ids before executing a command, which is how each command receives its picked elements.
 * Each test opens its own document, so edits do not carry from one test to the next. The
 * view-filter tests also empty the static ViewFilterSetsData list. Copying data is held there
 * between two runs of the form: one with the source view active, and one after the active view
 * changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BatchThinBody;
using BeamUnderSlab1124;
using CopyViewFilterStyle;
using CropByLine;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;

namespace NorviRen.Tests
{
    public class BeamUnderSlabViewFilterAndCropTests
    {
        /// <summary>
        /// Resolves a fixture under data/BeamUnderSlabAndViewFilters next to the test assembly.
        /// </summary>
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(BeamUnderSlabViewFilterAndCropTests).Assembly.Location), "data", "BeamUnderSlabAndViewFilters", name);

        private static (Document doc, UIApplication uiapp) Open(string name)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile(name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (doc, uiapp);
        }

        private static Result Run(IExternalCommand command, UIApplication uiapp, params int[] selection)
        {
            // The selection is replaced, not added to. Passing no ids leaves it empty.
            uiapp.ActiveUIDocument.Selection.SetElementIds(selection.Select(i => new ElementId(i)).ToList());
            string message = "";
            return command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        /// <summary>
        /// Reads the beam's start and end elevation parameters as raw doubles in internal units.
        /// </summary>
        private static double End0(Document doc, Element e) => e.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION).AsDouble();
        private static double End1(Document doc, Element e) => e.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION).AsDouble();

        // --- BeamUnderSlab1124: beams under slabs ---

        [Fact]
        public void BeamUnderSlabSplitsABeamAtTheSlabEdgeAndRaisesThePieceUnderTheSlabToItsBottom()
        {
            var (doc, uiapp) = Open("beams-under-slab.json");

            // Beam 60 crosses the slab edge, so it is split into two pieces.
            Assert.Equal(Result.Succeeded, Run(new BeamUnderSlab(), uiapp, 60));

            // Sorting by start X puts the piece outside the slab first and the piece under it
            // second.
            var beams = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Where(e => e.Name == "Beam across the slab edge")
                .OrderBy(e => ((LocationCurve)e.Location).Curve.GetEndPoint(0).X).ToList();
            Assert.Equal(2, beams.Count);
            // The second piece starts at x = 0, where the beam was split, to six decimal places.
            Assert.Equal(0, ((LocationCurve)beams[1].Location).Curve.GetEndPoint(0).X, 6);
            // The piece outside the slab stays; the piece under it (bottom at 9, beam at 8) rises by 1.
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { End0(doc, beams[0]), End1(doc, beams[0]) });
            Assert.Equal(new[] { 1.0, 1.0 }, new[] { End0(doc, beams[1]), End1(doc, beams[1]) });
            // The raised piece is joined to slab 50.
            Assert.True(JoinGeometryUtils.AreElementsJoined(doc, doc.GetElement(new ElementId(50)), beams[1]));
        }

        [Fact]
        public void BeamUnderSlabMovesABeamWhollyUnderTheSlabUnsplitAndLeavesABeamBesideIt()
        {
            var (doc, uiapp) = Open("beams-under-slab.json");

            // Beam 61 lies wholly under the slab and beam 62 beside it.
            Assert.Equal(Result.Succeeded, Run(new BeamUnderSlab(), uiapp, 61, 62));

            // Three family instances remain, so neither selected beam was split.
            Assert.Equal(3, new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).GetElementCount());
            var under = doc.GetElement(new ElementId(61));
            // The beam under the slab rises by 0.5 at both ends and keeps its id.
            Assert.Equal(new[] { 0.5, 0.5 }, new[] { End0(doc, under), End1(doc, under) });
            var beside = doc.GetElement(new ElementId(62));
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { End0(doc, beside), End1(doc, beside) });
            // The beam beside the slab is left level and is not joined to slab 50.
            Assert.False(JoinGeometryUtils.AreElementsJoined(doc, doc.GetElement(new ElementId(50)), beside));
        }

        [Fact]
        public void BeamUnderSlabIsCancelledWhenNoBeamIsPicked()
        {
            var (_, uiapp) = Open("beams-under-slab.json");

            // Element 70 is a wall in this fixture. With no beam in the selection the command
            // returns Cancelled.
            Assert.Equal(Result.Cancelled, Run(new BeamUnderSlab(), uiapp, 70));
        }

        [Fact]
        public void BeamUnderSlabFailureHandlersLetACleanTransactionGoOn()
        {
            // A new FailuresAccessor holds no failures. Both preprocessors must let the
            // transaction continue, and the second must set no error message.
            var accessor = new FailuresAccessor();
            Assert.Equal(FailureProcessingResult.Continue, new BeamUnderSlab1124.FailuresPreprocessor().PreprocessFailures(accessor));
            var handler = new BeeFaceFailureHandler();
            Assert.Equal(FailureProcessingResult.Continue, handler.PreprocessFailures(accessor));
            Assert.Null(handler.ErrorMessage);
        }

        [Fact]
        public void BeamCurvesFlattenToZeroWithAnArcKeepingItsBend()
        {
            // The arc has centre (5, 0, 3) and radius 5, so its normalized midpoint is (5, 5, 3).
            // Flattening only drops z to 0, giving (5, 5, 0).
            var arc = Arc.Create(new XYZ(0, 0, 3), new XYZ(10, 0, 3), new XYZ(5, 5, 3));
            Assert.True(arc.To2DCurve().Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(5, 5, 0)));
            // The line rises from z 3 to z 5. The flattened end is (10, 0, 0), so both ends go to
            // z = 0.
            Assert.True(Line.CreateBound(new XYZ(0, 0, 3), new XYZ(10, 0, 5)).To2DCurve().GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, 0, 0)));
        }

        [Fact]
        public void BeamArcPiecesArePushedOutToAnArcOfRadiusOverTenFeet()
        {
            // CommandHelper.CreateArc is private and static, so it is found through reflection.
            // The true argument makes GetType throw if the type is missing.
            var createArc = typeof(BeamUnderSlab).Assembly.GetType("BeamUnderSlab1124.CommandHelper", true).GetMethod("CreateArc", BindingFlags.NonPublic | BindingFlags.Static);
            // The old arc has centre at the origin and radius 20. It runs from (20, 0) to (0, 20)
            // through the 45 degree point.
            var oldArc = Arc.Create(new XYZ(20, 0, 0), new XYZ(0, 20, 0), new XYZ(20 * System.Math.Sqrt(0.5), 20 * System.Math.Sqrt(0.5), 0));
            // Both ends lie 15 ft from the center, 5 ft inside the 20 ft arc, and move out onto it.
            var arc = (Arc)createArc.Invoke(null, new object[] { new XYZ(15 * System.Math.Sqrt(0.75), 7.5, 0), new XYZ(7.5, 15 * System.Math.Sqrt(0.75), 0), oldArc });
            // The start (15·cos30°, 15·sin30°) is scaled by 20/15 along its radius to (20·√0.75,
            // 10). The end moves likewise to (10, 20·√0.75).
            Assert.True(arc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(20 * System.Math.Sqrt(0.75), 10, 0)));
            Assert.True(arc.GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, 20 * System.Math.Sqrt(0.75), 0)));
        }

        // --- CopyViewFilterStyle: copy and paste view-filter graphics ---

        private static void ApplyFilter(Document doc, int viewId, int filterId, bool visible, int transparency, Color color)
        {
            var view = (View)doc.GetElement(new ElementId(viewId));
            // One transaction adds the filter, sets its visibility and sets its overrides. One
            // colour serves for the projection line and both surface pattern colours, with fill
            // pattern 30 and the given transparency.
            using (var t = new Transaction(doc, "filter"))
            {
                t.Start();
                view.AddFilter(new ElementId(filterId));
                view.SetFilterVisibility(new ElementId(filterId), visible);
                view.SetFilterOverrides(new ElementId(filterId), new OverrideGraphicSettings()
                    .SetProjectionLineColor(color).SetSurfaceForegroundPatternColor(color).SetSurfaceBackgroundPatternColor(color)
                    .SetSurfaceForegroundPatternId(new ElementId(30)).SetSurfaceTransparency(transparency));
                t.Commit();
            }
        }

        private static CopyViewFilter OpenForm(UIApplication uiapp)
        {
            // The command runs with an empty selection. The form it leaves open is the newest
            // CopyViewFilter.
            Assert.Equal(Result.Succeeded, Run(new CopyViewFilterStyle.CopyViewFilterStyle(), uiapp));
            return System.Windows.Forms.Application.OpenForms.OfType<CopyViewFilter>().Last();
        }

        [Fact]
        public void CopyViewFilterStyleCopiesTheActiveViewsFiltersAndPastesThemIntoAnotherView()
        {
            // The copied filter set is static, so it is emptied before this test copies anything.
            ViewFilterSetsData.SetBrirodorFilters = new List<BrirodorFilter>();
            var (doc, uiapp) = Open("view-filters.json");
            // Filter 20 is put on view 300 (Level 1) hidden, red, with transparency 40.
            ApplyFilter(doc, 300, 20, false, 40, new Color(255, 0, 0));
            var level2 = (View)doc.GetElement(new ElementId(301));

            var form = OpenForm(uiapp);
            try
            {
                // The tree's roots are view names. A filter node shows the filter name, four
                // spaces and its tag.
                Assert.Equal(new[] { "Level 1", "Level 2" }, form.TreeView_Node.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "墙过滤器    [过滤器]" }, form.TreeView_Node.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "墙过滤器" }, form.listView1.Items.Cast<ListViewItem>().Select(i => i.Text));
                // Column 8 of the filter row shows the name of fill pattern 30 set by ApplyFilter.
                Assert.Equal("实体填充", form.listView1.Items[0].SubItems[8].Text);
                // With Level 1 active, CopyOrPaste records Level 1 as the source view and lists
                // its one filter in listView2.
                form.CopyOrPaste();
                Assert.Equal("Level 1", ViewFilterSetsData.SetView);
                Assert.Equal(1, form.listView2.Items.Count);
            }
            finally { form.Close(); }

            // With the copied data held in ViewFilterSetsData, a new form's CopyOrPaste writes the
            // copied settings into Level 2, which is now active.
            uiapp.ActiveUIDocument.ActiveView = level2;
            form = OpenForm(uiapp);
            try { form.CopyOrPaste(); }
            finally { form.Close(); }

            // Level 2 takes filter 20 with its hidden state, transparency 40, red line colour and
            // pattern 30.
            Assert.Equal(new[] { new ElementId(20) }, level2.GetFilters());
            Assert.False(level2.GetFilterVisibility(new ElementId(20)));
            var ogs = level2.GetFilterOverrides(new ElementId(20));
            Assert.Equal(40, ogs.Transparency);
            Assert.Equal(255, ogs.ProjectionLineColor.Red);
            Assert.Equal(new ElementId(30), ogs.SurfaceForegroundPatternId);
        }

        [Fact]
        public void CopyViewFilterStyleListsOnlyViewsThatTakeOverridesAndPastesOverAnAppliedFilterInPlace()
        {
            ViewFilterSetsData.SetBrirodorFilters = new List<BrirodorFilter>();
            var (doc, uiapp) = Open("view-filters.json");
            // Both levels have filter 20, with different settings. Level 2 also has filter 21.
            ApplyFilter(doc, 300, 20, true, 10, new Color(0, 0, 255));
            ApplyFilter(doc, 301, 20, false, 90, new Color(0, 255, 0));
            ApplyFilter(doc, 301, 21, true, 0, new Color(0, 255, 0));

            var form = OpenForm(uiapp);
            try
            {
                // Both floor plans are listed under 楼层平面, in id order.
                Assert.Equal(new[] { "Level 1", "Level 2" }, form.Dictionary_ViewType["楼层平面"].Select(i => i.ViewName));
                // Level 1's entry holds only filter 20's key, so only filter 20 is copied.
                Assert.Equal(new[] { "墙过滤器    [过滤器]" }, form.Dictionary_ViewType["楼层平面"][0].FilterDic.Keys);
                form.CopyOrPaste();
            }
            finally { form.Close(); }

            var level2 = (View)doc.GetElement(new ElementId(301));
            uiapp.ActiveUIDocument.ActiveView = level2;
            form = OpenForm(uiapp);
            try { form.CopyOrPaste(); }
            finally { form.Close(); }

            // Filter 20 was already on Level 2, so the paste rewrites it in place rather than
            // adding it again. The order stays 20, 21.
            Assert.Equal(new[] { 20, 21 }, level2.GetFilters().Select(i => i.IntegerValue));
            // Level 1's visible state and transparency 10 replace Level 2's hidden state and
            // transparency 90.
            Assert.True(level2.GetFilterVisibility(new ElementId(20)));
            Assert.Equal(10, level2.GetFilterOverrides(new ElementId(20)).Transparency);
            // Filter 21 was not copied and keeps its own transparency 0.
            Assert.Equal(0, level2.GetFilterOverrides(new ElementId(21)).Transparency);
        }

        [Fact]
        public void CopyFilterToolTakesCheckedLeafViewsWithTheirCheckedFiltersAndDeletesAFilterKeyFromEveryView()
        {
            var tree = new TreeView();
            var group = tree.Nodes.Add("楼层平面");
            group.Nodes.Add("Level 1").Checked = true;
            group.Nodes.Add("Level 2");
            // The "Custom" group holds a nested group, so Level 3 sits two levels down.
            group.Nodes.Add("Custom" + Lan.Instance.GetPath).Nodes.Add("Level 3").Checked = true;

            // Groups are walked through. Only checked nodes without children count as views, and
            // they are keyed by view name.
            var picked = CopyFilterTool.GetSeleViewAndFilter(tree);

            // Nodes with children are groups and are descended into; checked leaves are the views.
            Assert.Equal(new[] { "Level 1", "Level 3" }, picked.Keys);
            // Level 1 has no filter children, so its filter list is empty rather than missing.
            Assert.Empty(picked["Level 1"]);

            // A filter key is the filter name, four spaces and the classification tag.
            var key = "墙过滤器    " + Lan.Instance.GetClassification;
            var dic = new Dictionary<string, List<ViewFamilyTypeInfo>>
            {
                ["楼层平面"] = new List<ViewFamilyTypeInfo>
                {
                    new ViewFamilyTypeInfo { FilterDic = { [key] = null, ["楼板过滤器    [过滤器]"] = null } },
                    new ViewFamilyTypeInfo { FilterDic = { [key] = null } },
                }
            };
            // The key is removed from every view info under every view type. The null values are
            // left as they stand, which the call tolerates.
            CopyFilterTool.DeleDocumentSeleFilter(dic, key);
            // Only the second filter's key is left, from the first info. The second info is now
            // empty.
            Assert.Equal(new[] { "楼板过滤器    [过滤器]" }, dic["楼层平面"].SelectMany(i => i.FilterDic.Keys));
        }
        // --- CropByLine: trim a wall by picked lines (the command waits for its dialog, Form1) ---

        [Fact]
        public void CropWallByLineCutsTheWallAtTheNearestLineOnItsLevelAndLeavesItWhenNoLineCrosses()
        {
            var (doc, _) = Open("beams-under-slab.json");
            // Wall 70 runs along y = 30 from x = 0.
            var wall = doc.GetElement(new ElementId(70));
            // Both lines cross the wall, at x = 15 and x = 12, and lie at z = 5 rather than at the
            // wall's base.
            var lines = new List<Line>
            {
                Line.CreateBound(new XYZ(15, 25, 5), new XYZ(15, 35, 5)),
                Line.CreateBound(new XYZ(12, 25, 5), new XYZ(12, 35, 5)),
            };
            using (var t = new Transaction(doc, "crop"))
            {
                t.Start();
                // After this call the wall ends at x = 12.
                new CropWallByLine(doc, wall, lines).executeCrop();
                // The second cropper is given a line at x = 30, beyond the wall's new end, and the
                // wall is left as it is.
                new CropWallByLine(doc, doc.GetElement(new ElementId(70)), new List<Line> { Line.CreateBound(new XYZ(30, 25, 0), new XYZ(30, 35, 0)) }).executeCrop();
                t.Commit();
            }
            var curve = ((LocationCurve)wall.Location).Curve;
            // The points are compared by their ToString text, so equality depends on the rounding
            // in that format.
            Assert.Equal(new XYZ(0, 30, 0).ToString(), curve.GetEndPoint(0).ToString());
            Assert.Equal(new XYZ(12, 30, 0).ToString(), curve.GetEndPoint(1).ToString());
        }

        [Fact]
        public void CopyFilterToolTakesACheckedViewWithItsCheckedFilters()
        {
            var tree = new TreeView();
            var view = tree.Nodes.Add("楼层平面").Nodes.Add("Level 1");
            view.Checked = true;
            // Only the first filter child is checked.
            view.Nodes.Add("墙过滤器    " + Lan.Instance.GetClassification).Checked = true;
            view.Nodes.Add("楼板过滤器    " + Lan.Instance.GetClassification);

            var picked = CopyFilterTool.GetSeleViewAndFilter(tree);

            Assert.Equal(new[] { "Level 1" }, picked.Keys);
            // An unchecked filter under a checked view is left out.
            Assert.Equal(new[] { "墙过滤器    " + Lan.Instance.GetClassification }, picked["Level 1"]);
        }
    }
}
