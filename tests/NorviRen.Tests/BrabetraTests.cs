/*
 * Tests the BRABETRA commands and their helper utilities against JSON fixtures under
 * data/Brabetra. The first class covers the overlap check and its progress window, beams added on
 * top of walls, and the category count form. It also covers resource labels, dimension type, beam
 * height and level sorting, polygon and vector rules, colour parsing, file freshness and the IP
 * look-up fallback, and selection filters and grid label settings. The second class covers the
 * shared parameter tool, pipe sizes from routing rules, and FloorsManager with its split-floor
 * dialog. Several tools keep their settings in static fields. Tests that set them restore them in
 * finally, because those values would otherwise reach later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRABETRA;
using BRIRODOR.DataDAC;
using RemoveOverLap;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class BrabetraTests
    {
        /// <summary>
        /// Each call opens a fresh document from model.json, so edits made by one test do not reach
        /// another.
        /// </summary>
        private static Document Open() =>
            new RevitApplication().OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(BrabetraTests).Assembly.Location), "data", "Brabetra", "model.json"));

        [Fact]
        public void CheckOverlapElementListsADuplicatedWallPairAndShowsIt()
        {
            var doc = Open();
            using (var t = new Transaction(doc, "leave two walls"))
            {
                t.Start();
                // Deleting wall 202 leaves only walls 200 and 201, which overlap.
                doc.Delete(new ElementId(202));
                t.Commit();
            }
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";
            var command = new CheckOverlapElement();

            Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));

            // dupelist is private. It holds "id_id" strings and records each overlapping pair in
            // both orders, so the list is sorted before it is compared.
            var pairs = (List<string>)typeof(CheckOverlapElement).GetField("dupelist", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(command);
            Assert.Equal(new[] { "200_201", "201_200" }, pairs.OrderBy(p => p));
            var shown = Application.OpenForms.OfType<CheckOverlapElementsForm>().Single();
            // The result form's caption counts two entries, one for each order of the pair.
            Assert.Equal("重叠图元: 2", shown.Text);
            shown.Close();
        }

        [Fact]
        public void CheckOverlapElementGoesOnToTheNextCheckWhenAPersonClosesTheProgressWindow()
        {
            var doc = Open();
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";
            // This is a Windows Forms timer, so it ticks only while the command pumps messages. It
            // closes each progress window as soon as one is open.
            using (var timer = new Timer { Interval = 1 })
            {
                timer.Tick += (s, e) => Application.OpenForms.OfType<BIM.IFC.Utility.frmProgressBar>().ToList().ForEach(f => ((Form)f).Close());
                timer.Start();
                // Closing the progress window does not end the command: it moves on to the next
                // check and still returns Succeeded.
                Assert.Equal(Result.Succeeded, new CheckOverlapElement().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            }
            // Any result form is closed so later tests that use Single() do not find it.
            Application.OpenForms.OfType<CheckOverlapElementsForm>().ToList().ForEach(f => f.Close());
        }

        [Fact]
        public void CheckOverlapElementDrawsACircleHintUnderEachCheckedElement()
        {
            var doc = Open();
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";
            // Circle hints are on and every other category flag is off, so only walls are checked.
            var command = new CheckOverlapElement { IsCirclehint = true, IsBeam = false, IsColumn = false, IsFloor = false, IsPipe = false, IsDuct = false, IsCarbleTray = false };

            Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            Application.OpenForms.OfType<CheckOverlapElementsForm>().ToList().ForEach(f => f.Close());

            var arcs = new FilteredElementCollector(doc).OfClass(typeof(ModelCurve)).Cast<ModelCurve>().Select(c => c.GeometryCurve).ToList();
            // One arc is drawn for each of the three walls.
            Assert.Equal(3, arcs.Count);
            // At the bottom of each wall's box (x and y from -0.328 to 10.328 and 0.328), 0.1 ft in from its side.
            Assert.All(arcs, a => Assert.True(a is Arc && a.GetEndPoint(0).IsAlmostEqualTo(new XYZ(10.328, -0.228, 0)) && a.GetEndPoint(1).IsAlmostEqualTo(new XYZ(-0.328, -0.228, 0))));
        }

        [Fact]
        public void AddBeamInWallPutsABeamAlongTheTopOfEachWallOfTheNeededTypes()
        {
            var doc = Open();
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";
            // The settings are static fields and are read when the command runs.
            AddBeamInWall.m_isBeam = true;
            AddBeamInWall.m_length_out = 1;
            try
            {
                // No wall has type "other", so no 300x600 beam is placed.
                AddBeamInWall.m_wallTypeNeeded = new List<string> { "other" };
                Assert.Equal(Result.Succeeded, new AddBeamInWall().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
                Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Where(e => e.Name == "300x600"));

                AddBeamInWall.m_wallTypeNeeded = new List<string> { "Generic - 200mm" };
                // Two walls are of type Generic - 200mm.
                Assert.Equal(Result.Succeeded, new AddBeamInWall().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
                var beams = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Where(e => e.Name == "300x600").ToList();
                // Two walls of that type give two beams.
                Assert.Equal(2, beams.Count);
                var line = ((LocationCurve)beams[1].Location).Curve;
                // The wall runs from x = 0 to 10 with its top at z = 10. With m_length_out = 1 the
                // beam runs from x = -1 to 11.
                Assert.True(line.GetEndPoint(0).IsAlmostEqualTo(new XYZ(-1, 0, 10)));
                Assert.True(line.GetEndPoint(1).IsAlmostEqualTo(new XYZ(11, 0, 10)));
            }
            finally
            {
                // The statics are put back even when an assert fails.
                AddBeamInWall.m_length_out = 0;
                AddBeamInWall.m_wallTypeNeeded = null;
            }
        }

        [Fact]
        public void CategoryFilterCountsTheActiveViewsElementsByCategory()
        {
            var doc = Open();
            using (var form = new FormCategoryFilter(doc))
            {
                // Show is called so the form fills its caption and list with the active view's
                // counts.
                form.Show();
                // The caption counts categories and elements: 4 and 7 for this view.
                Assert.Equal("Total 4 Types / 7 Elements Found", form.Text);
                var rows = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                // Each row reads category name followed by its count in brackets.
                Assert.Contains("墙(3)", rows);
            }
        }

        [Fact]
        public void LabelListsComeFromTheResourcesInEnumOrder()
        {
            Assert.Equal("墙中心线", new BRIRODORWallLocationLine().getOneAlignment(WallLocationLineType.WallCenterline));
            // getAllAlignment gives one label for each of the six values.
            Assert.Equal(6, new BRIRODORWallLocationLine().getAllAlignment().Count);
            Assert.Equal("高程Z轴-顶", new BeamAlignment().getOneAlignment(BeamAlignmentType.Top));
            // Value 7 is outside the enum and gives an empty string rather than throwing.
            Assert.Equal("", new WallAlignment().getOneAlignment((WallAlignmentType)7));
            // RM.GetString returns null for a missing key.
            Assert.Null(RM.GetString("no such key"));
        }

        [Fact]
        public void DimensionTypeByNameBeamHeightAndLevelOrder()
        {
            var doc = Open();
            // The name must match under the given style type. The same name under Angular finds
            // nothing and gives null.
            Assert.Equal(410, DimensionTool.GetDimTypeByName(doc, "Linear-3mm", DimensionStyleType.Linear).Id.IntegerValue);
            Assert.Null(DimensionTool.GetDimTypeByName(doc, "Linear-3mm", DimensionStyleType.Angular));
            Assert.Equal(1.5, BeamTool.GetBeamHeight((FamilyInstance)doc.GetElement(new ElementId(420))));
            // The levels are reversed first, so the order that follows comes from LevelComparer
            // alone.
            var levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().Reverse().ToList();
            levels.Sort(new LevelComparer());
            Assert.Equal(new[] { "Level 1", "Level 2" }, levels.Select(l => l.Name));
        }

        [Fact]
        public void PolygonAndVectorRules()
        {
            var square = new List<XYZ> { new XYZ(0, 0, 0), new XYZ(1, 0, 0), new XYZ(1, 1, 0), new XYZ(0, 1, 0) };
            Assert.True(PolygonTool.IsPtInPolygon(new XYZ(0.5, 0.5, 0), square, 4));
            Assert.False(PolygonTool.IsPtInPolygon(new XYZ(2, 0.5, 0), square, 4));
            // A point on the bottom edge counts as inside.
            Assert.True(PolygonTool.IsPtInPolygon(new XYZ(0.5, 0, 0), square, 4));
            Assert.Equal(1, PolygonTool.PolygonArea(square, 4));
            // The same vector and start angle give results 180 degrees apart, -60 and 120, for the
            // two directions.
            Assert.Equal(-60, VectorTool.GetVectorStartAngleForForm(new XYZ(1, 1, 1), PositiveAngle.ClockWise, 30));
            Assert.Equal(120, VectorTool.GetVectorStartAngleForForm(new XYZ(1, 1, 1), PositiveAngle.Counterclockwise, 30));
        }

        [Fact]
        public void ColourFileFreshnessAndAddressRules()
        {
            // Each pair of hex digits is one channel: FF, 80, 00 give 255, 128, 0.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 128, 0), BrirodorColorTools.ToColor("#FF8000"));

            // A unique temporary folder keeps the two files apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "copy-check-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string from = Path.Combine(folder, "a.rfa"), to = Path.Combine(folder, "b.rfa");
            File.WriteAllText(from, "x");
            var check = new CheckNeedCopyFile();
            // The target does not exist, so copying is needed.
            Assert.True(check.CheckNewFile(from, to));
            File.WriteAllText(to, "x");
            File.SetLastWriteTime(from, new DateTime(2024, 1, 1));
            File.SetLastWriteTime(to, new DateTime(2024, 1, 1));
            // Equal write times mean the target is current, and no copy is needed.
            Assert.False(check.CheckNewFile(from, to));
            File.SetLastWriteTime(from, new DateTime(2024, 1, 2));
            // A newer source makes copying needed again.
            Assert.True(check.CheckNewFile(from, to));
            Directory.Delete(folder, true);

            // No look-up service answers on this machine: the failure path gives "0".
            Assert.False(IpTool.GetIPFromIP138(out string ip, out _));
            Assert.Equal("0", ip);
        }

        [Fact]
        public void SelectionFiltersAndGridLabelSettings()
        {
            var doc = Open();
            // SelectWalls accepts wall 200 and rejects element 1.
            Assert.True(new SelectWalls().AllowElement(doc.GetElement(new ElementId(200))));
            Assert.False(new SelectWalls().AllowElement(doc.GetElement(new ElementId(1))));
            Assert.True(new BlockFilter().AllowElement(doc.GetElement(new ElementId(200))));

            AxisNameSetting.Wipeout = true;
            AxisNameSetting.color = "FF0000";
            AxisNameSetting.hasCircle = false;
            // WriteSetting stores the static values. Clearing them and then calling ReadSetting
            // shows the values come back from storage, not from memory.
            new AxisNameSetting().WriteSetting();
            AxisNameSetting.Wipeout = false;
            AxisNameSetting.color = null;
            new AxisNameSetting().ReadSetting();
            Assert.True(AxisNameSetting.Wipeout);
            Assert.Equal("FF0000", AxisNameSetting.color);
        }

        [Fact]
        public void BeamHeightIsReadFromTheTypeOfASteelBeam()
        {
            var doc = new RevitApplication().OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(BrabetraTests).Assembly.Location), "data", "Brabetra", "steel-beam.json"));
            // The steel beam fixture gives the height 1.312 from the beam's type.
            Assert.Equal(1.312, BeamTool.GetBeamHeight((FamilyInstance)doc.GetElement(new ElementId(420))));
        }

        [Fact]
        public void PointWhoseRayRunsThroughAVertexIsInsideTheDiamond()
        {
            var diamond = new List<XYZ> { new XYZ(1, 0, 0), new XYZ(2, 1, 0), new XYZ(1, 2, 0), new XYZ(0, 1, 0) };
            // The ray from (0.5, 1) towards +x meets the polygon only at vertex (2, 1). It must
            // count once, giving inside.
            Assert.True(PolygonTool.IsPtInPolygon(new XYZ(0.5, 1, 0), diamond, 4));
            // The ray from (-0.5, 1) passes through both vertices (0, 1) and (2, 1). It counts as
            // two crossings, giving outside.
            Assert.False(PolygonTool.IsPtInPolygon(new XYZ(-0.5, 1, 0), diamond, 4));
        }
    }
}

namespace NorviRen.Tests
{
    public class BrabetraModelToolTests
    {
        private static Document Open() =>
            new RevitApplication().OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(BrabetraTests).Assembly.Location), "data", "Brabetra", "model.json"));

        [Fact]
        public void SharedParameterFileIsWrittenReadAndBoundToTheCategories()
        {
            var doc = Open();
            // Runs the shared parameter checks with the tool pointed at a temporary folder.
            InSharedParamsFolder(folder => CheckSharedParameters(doc, folder));
        }

        [Fact]
        public void TheProjectValueIsSavedOnTheProjectInformationOutsideATransactionAndSavedAgain()
        {
            var doc = new RevitApplication().OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(BrabetraTests).Assembly.Location), "data", "Brabetra", "project-info.json"));
            // Each value saved below must replace the one before on the project information.
            InSharedParamsFolder(folder =>
            {
                // SaveSharedParameterValue writes the static paramValue, so it is set before each
                // save.
                SharedParameterTool.paramValue = "YZ-1";
                // No transaction is open here, and the save still succeeds.
                Assert.True(SharedParameterTool.SaveSharedParameterValue(doc));
                Assert.Equal("YZ-1", SharedParameterTool.GetMarkFromProjectInfo(doc));
                SharedParameterTool.paramValue = "YZ-2";
                Assert.True(SharedParameterTool.SaveSharedParameterValue(doc));
                Assert.Equal("YZ-2", SharedParameterTool.GetMarkFromProjectInfo(doc));
                // AddMarkToProjectInfo writes the value it is given directly.
                Assert.True(SharedParameterTool.AddMarkToProjectInfo(doc, "YZ-3"));
                Assert.Equal("YZ-3", SharedParameterTool.GetMarkFromProjectInfo(doc));
            });
        }

        private static void InSharedParamsFolder(Action<string> check)
        {
            // The trailing separator matters: the tool's file path is the folder text followed by
            // the file name.
            string folder = Path.Combine(Path.GetTempPath(), "shared-params-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // The path is static. It is saved so it can be restored, and so can paramValue, even
            // when a check fails.
            string shippedPath = SharedParameterTool.kSharedParamsPath;
            SharedParameterTool.kSharedParamsPath = folder;
            try
            {
                check(folder);
            }
            finally
            {
                SharedParameterTool.kSharedParamsPath = shippedPath;
                SharedParameterTool.paramValue = "";
                Directory.Delete(folder, true);
            }
        }

        private static void CheckSharedParameters(Document doc, string folder)
        {
            // GetSharedParamsFile points the application at 共享参数_22-04.ini inside the folder. The
            // file it gives back holds the API group with the 测试信息 definition.
            var file = SharedParameterTool.GetSharedParamsFile(doc.Application);
            Assert.Equal(folder + "共享参数_22-04.ini", doc.Application.SharedParametersFilename);
            Assert.NotNull(file.Groups.get_Item(SharedParameterTool.kSharedParamsGroupAPI).Definitions.get_Item("测试信息"));

            var walls = doc.Application.Create.NewCategorySet();
            walls.Insert(Category.GetCategory(doc, BuiltInCategory.OST_Walls));
            string message;
            // Binding changes the model: outside a transaction it fails.
            Assert.False(SharedParameterTool.AddSharedParameter(walls, doc, "测试信息", BuiltInParameterGroup.PG_DATA, ParameterType.Text, SharedParameterTool.kSharedParamsGroupAPI, true, true, out _));
            using (var t = new Transaction(doc, "bind"))
            {
                t.Start();
                // Inside a transaction the first binding succeeds.
                Assert.True(SharedParameterTool.AddSharedParameter(walls, doc, "测试信息", BuiltInParameterGroup.PG_DATA, ParameterType.Text, SharedParameterTool.kSharedParamsGroupAPI, true, true, out message));
                // Binding the same name again fails and reports that the parameter exists.
                Assert.False(SharedParameterTool.AddSharedParameter(walls, doc, "测试信息", BuiltInParameterGroup.PG_DATA, ParameterType.Text, SharedParameterTool.kSharedParamsGroupAPI, true, true, out message));
                Assert.Equal("存在此参数！", message);
                // A name with no definition in the group fails with a message that starts with
                // 定义的项目不存在.
                Assert.False(SharedParameterTool.AddSharedParameter(walls, doc, "other", BuiltInParameterGroup.PG_DATA, ParameterType.Text, SharedParameterTool.kSharedParamsGroupAPI, true, true, out message));
                Assert.StartsWith("定义的项目不存在", message);
                t.Commit();
            }
            // Wall 200 carries the parameter because the walls category was bound.
            Assert.NotNull(doc.GetElement(new ElementId(200)).LookupParameter("测试信息"));
            // The project information carries no such parameter: the look-up gives "".
            Assert.Equal("", SharedParameterTool.GetMarkFromProjectInfo(doc));

            var group = SharedParameterTool.GetOrCreateSharedParamsGroup(file, "新组");
            // A second call with the same name returns the same group instead of adding one.
            Assert.Same(group, SharedParameterTool.GetOrCreateSharedParamsGroup(file, "新组"));
            Assert.Equal("p", SharedParameterTool.GetOrCreateSharedParamsDefinition(group, ParameterType.Text, "p", true).Name);
        }

        [Fact]
        public void PipeSizesComeFromTheSegmentRulesAndConnectorsAreFoundAtTheirPoints()
        {
            var doc = Open();
            var pipeType = (Autodesk.Revit.DB.Plumbing.PipeType)doc.GetElement(new ElementId(500));
            var segment = (Segment)doc.GetElement(new ElementId(510));
            foreach (double d in new[] { 0.04, 0.1, 0.2, 0.3 })
            {
                // The segment gets four sizes: 0.04, 0.1, 0.2 and 0.3.
                segment.AddSize(new MEPSize(d, d, d, true, true));
            }
            var rule = new RoutingPreferenceRule(segment.Id, "");
            // The rule keeps sizes from 0.05 to 0.2, so the pipe type offers 0.1 and 0.2. The
            // upper bound is included.
            rule.AddCriterion(new PrimarySizeCriterion(0.05, 0.2));
            pipeType.RoutingPreferenceManager.AddRule(RoutingPreferenceRuleGroupType.Segments, rule);
            Assert.Equal(new[] { 0.1, 0.2 }, MEPTools.GetPipeSizeList(pipeType, doc).OrderBy(d => d));
            // A null pipe type gives an empty list rather than throwing.
            Assert.Empty(MEPTools.GetAvailableSegmentSizes(null, doc));

            var pipe = (Autodesk.Revit.DB.Plumbing.Pipe)doc.GetElement(new ElementId(520));
            // A connector is found at the pipe's point (10, 60, 3) but not at (5, 60, 3).
            Assert.NotNull(MEPTools.FindPipeConnector(pipe, new XYZ(10, 60, 3)));
            Assert.Null(MEPTools.FindPipeConnector(pipe, new XYZ(5, 60, 3)));
        }

        [Fact]
        public void FloorsManagerReadsLevelsPlanesAndWallsAndOffsetsCurves()
        {
            var doc = Open();
            var data = new ExternalCommandData(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) });
            // The constructor reads the model's levels, reference planes and wall type names.
            var manager = new FloorsManager(ref data);
            Assert.Equal(new[] { "Level 1", "Level 2" }, manager.Levels.Select(l => l.Name));
            Assert.Equal(new[] { "G1" }, manager.ReferencePlanes.Select(p => p.Name));
            Assert.Equal(new[] { "P02 外墙" }, manager.WallTypeNames);

            var curves = new CurveArray();
            // The line along +x is offset by 2 to y = -2 and set to z = 3. The result's ends come
            // out reversed.
            manager.offSetCurve(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0)), 2, 3, ref curves);
            Assert.True(curves.get_Item(0).GetEndPoint(0).IsAlmostEqualTo(new XYZ(10, -2, 3)));
            Assert.True(curves.get_Item(0).GetEndPoint(1).IsAlmostEqualTo(new XYZ(0, -2, 3)));
            // With true and BasisX, the point (0, 0, 5) moves by 2 along y to (0, 2, 5).
            Assert.True(FloorsManager.GetTransformPoint(new XYZ(0, 0, 5), 2, true, XYZ.BasisX).IsAlmostEqualTo(new XYZ(0, 2, 5)));
            // A point 0.0005 away counts as already present.
            Assert.True(FloorsManager.ExistPoints(new XYZ(0, 0, 0.0005), new List<XYZ> { XYZ.Zero }));
        }

        private static SplitFloorParameterForm LoadSplitFloorDialog(Document doc)
        {
            var data = new ExternalCommandData(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) });
            var form = new SplitFloorParameterForm(new FloorsManager(ref data), ref data);
            // The private Load handler is invoked directly, so the dialog fills its controls
            // without being shown.
            typeof(SplitFloorParameterForm).GetMethod("SplitFloorParameterForm_Load", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            return form;
        }

        /// <summary>
        /// Reads a private control field of the dialog by name.
        /// </summary>
        private static T Part<T>(Form form, string name) => (T)typeof(SplitFloorParameterForm).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);

        [Fact]
        public void SplitFloorDialogStartsWithTheOffsetChoiceAndTheMoveAreaOptionBothOn()
        {
            using (var form = LoadSplitFloorDialog(Open()))
            {
                Assert.True(Part<RadioButton>(form, "radioButton1").Checked);
                // The field named radioButton3 is a CheckBox.
                Assert.True(Part<CheckBox>(form, "radioButton3").Checked);
                // NameList is static. It is cleared so the assertion sees only what this press of
                // OK adds.
                BRABETRA.FloorSplit.Floor.SplitFloorParameters.NameList.Clear();
                typeof(SplitFloorParameterForm).GetMethod("ok_button_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                // After OK, hasOffSet is false and NameList holds the one wall type name.
                Assert.False(BRABETRA.FloorSplit.Floor.SplitFloorParameters.hasOffSet);
                Assert.Equal(new[] { "P02 外墙" }, BRABETRA.FloorSplit.Floor.SplitFloorParameters.NameList);
            }
        }

        [Fact]
        public void SplitFloorDialogOpensItsWallListWithTheOffsetChoiceEveryTime()
        {
            var doc = Open();
            // Two dialogs are loaded on one document. The second must start in the same state as
            // the first.
            for (int n = 0; n < 2; n++)
            {
                using (var form = LoadSplitFloorDialog(doc))
                {
                    Assert.True(Part<RadioButton>(form, "radioButton1").Checked);
                    Assert.True(Part<GroupBox>(form, "groupBox1").Enabled);
                }
            }
        }

        [Fact]
        public void FloorsManagerOffsetsAnArcBoundaryByTheOffset()
        {
            var doc = Open();
            var data = new ExternalCommandData(new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) });
            var manager = new FloorsManager(ref data);

            var curves = new CurveArray();
            // The arc has centre at the origin and radius 10 and runs through (0, 10). An offset
            // of 2 gives radius 12 at z = 3.
            manager.offSetCurve(doc, Arc.Create(new XYZ(10, 0, 0), new XYZ(-10, 0, 0), new XYZ(0, 10, 0)), 2, 3, ref curves);

            var arc = (Arc)curves.get_Item(0);
            Assert.Equal(12, arc.Radius, 6);
            // Unlike the line case, the arc's ends keep their order: (12, 0, 3) to (-12, 0, 3).
            Assert.True(arc.GetEndPoint(0).IsAlmostEqualTo(new XYZ(12, 0, 3), 1e-4));
            Assert.True(arc.GetEndPoint(1).IsAlmostEqualTo(new XYZ(-12, 0, 3), 1e-4));
        }
    }
}
