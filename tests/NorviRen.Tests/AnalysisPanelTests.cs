/*
 * Tests of several add-in commands, forms and handlers, and of the Dim library. Each test loads a
 * JSON model into the stub Revit application and drives the code directly. Buttons and form loads
 * are fired through the Call reflection helper. Private controls are read or set through
 * reflection as well. User input comes from the stub's queues: the selected ids that
 * Selection.SetElementIds sets answer the picks, and Selection.QueuePoint answers point picks.
 * Static state such as ValraVo.UIData, ExternalEvent.Host and the quick access request list
 * outlives a test, so tests set what they rely on and read only the last request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Dim;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class AnalysisPanelTests
    {
        /// <summary>
        /// Each call builds a new application and document from data/AnalysisPanel/model.json under
        /// the test output folder. The stub keys selection state by Document, so every test starts
        /// with an empty selection and no picked ids.
        /// </summary>
        private static UIApplication Open(out Document doc)
        {
            var app = new RevitApp();
            doc = app.OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "AnalysisPanel", "model.json"));
            return new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
        }

        /// <summary>
        /// Commits only when the action returns. If the action throws, Commit is skipped and the
        /// using block disposes the started transaction.
        /// </summary>
        private static T InTransaction<T>(Document doc, Func<T> action)
        {
            using (var t = new Transaction(doc, "test"))
            {
                t.Start();
                var result = action();
                t.Commit();
                return result;
            }
        }

        /// <summary>
        /// Builds a dimension between the two elements with the given ids, drawn in the active view
        /// along a line from x = -5 to x = 5 at height y. The DimComparers test relies on this: two
        /// calls with the same y lie on one line.
        /// </summary>
        private static Dimension Dimension(Document doc, int from, int to, double y)
        {
            var refs = new ReferenceArray();
            refs.Append(new Reference(doc.GetElement(new ElementId(from))));
            refs.Append(new Reference(doc.GetElement(new ElementId(to))));
            return InTransaction(doc, () => doc.Create.NewDimension(doc.ActiveView, Line.CreateBound(new XYZ(-5, y, 0), new XYZ(5, y, 0)), refs));
        }

        /// <summary>
        /// Finds the method by name among public and non-public, instance and static methods. A
        /// Type as target calls the method statically with a null instance. An overloaded name
        /// makes GetMethod throw, and a missing name leaves null and fails on Invoke. Exceptions
        /// thrown by the called method arrive wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target is Type ? null : target, args);
        }

        // ---- MepLineTag: the form tags pipes with the chosen tag type ----

        private static MepLineTag.MepLineTagForm TagForm(UIApplication uiapp, Document doc)
        {
            // Element 6 is the only tag type offered, so the one entry "Pipe Tag" in the combo box
            // stands for it.
            var tagTypes = new List<Element> { doc.GetElement(new ElementId(6)) };
            var handler = new MepLineTag.ExternalEventHandler();
            var form = new MepLineTag.MepLineTagForm(uiapp.ActiveUIDocument, new List<string> { "Pipe Tag" }, tagTypes,
                new List<string> { "--pipe--" }, new List<Element>(), handler, ExternalEvent.Create(handler));
            var combo = (System.Windows.Forms.ComboBox)typeof(MepLineTag.MepLineTagForm).GetField("comboBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // Chooses that first and only tag type, as a user's click in the combo box would.
            combo.SelectedIndex = 0;
            return form;
        }

        [Fact]
        public void MepLineTagFormTagsThePickedPipeWithTheChosenType()
        {
            var uiapp = Open(out var doc);
            // The stub's PickObject answers from this selection, so element 10 is what the form's
            // pick returns.
            uiapp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(10) });
            Call(TagForm(uiapp, doc), "button1_Click", null, EventArgs.Empty);
            var tag = new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().Single();
            Assert.Equal(6, tag.GetTypeId().IntegerValue);
            Assert.Equal(new[] { 10 }, tag.GetTaggedLocalElementIds().Select(i => i.IntegerValue));
        }

        [Fact]
        public void MepLineTagBatchSkipsPipesAlreadyTaggedWithThatTypeAndWallsAreNotPicked()
        {
            var uiapp = Open(out var doc);
            var sel = uiapp.ActiveUIDocument.Selection;
            sel.SetElementIds(new List<ElementId> { new ElementId(10) });
            Call(TagForm(uiapp, doc), "button1_Click", null, EventArgs.Empty);
            // Element 10 already carries the tag from the first click, and 20 is a wall. The
            // expected result [10, 11] therefore means 11 gets the one new tag, 10 is not tagged
            // twice and the wall gets none.
            sel.SetElementIds(new List<ElementId> { new ElementId(10), new ElementId(11), new ElementId(20) });
            Call(TagForm(uiapp, doc), "button2_Click", null, EventArgs.Empty);
            var tagged = new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).Cast<IndependentTag>()
                .SelectMany(t => t.GetTaggedLocalElementIds()).Select(i => i.IntegerValue).OrderBy(i => i);
            Assert.Equal(new[] { 10, 11 }, tagged);
        }

        // ---- NetHeightAnalysis: the Word report (Novacode DocX over OpenXml) ----

        private static string Png(string dir, string name)
        {
            var path = Path.Combine(dir, name);
            // A blank 4 × 4 bitmap is enough for the report to embed a picture file.
            using (var bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }

        private static string DocumentXml(string docx)
        {
            using (var w = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(docx, false))
                return w.MainDocumentPart.Document.OuterXml;
        }

        /// <summary>
        /// Writes the report for the single element key 20 with one info record. The expected file
        /// lies under dir, in a folder named after the model file without its extension, as
        /// 20-1.docx. The prepare callback gets that path before WriteWord runs, so a test can
        /// place a document there first.
        /// </summary>
        private static string WriteReport(Document doc, string dir, string checker, Action<string> prepare = null)
        {
            var info = new NetHeightAnalysis.EleInfo { EleGrid = "A-1", EleHeight = 2.8, SectionPicturePath = Png(dir, "s.png"), PlanePicturePath = Png(dir, "p.png") };
            var bll = new NetHeightAnalysis.BLLHeightScreenShoot { docPath = dir, checker = checker, level = doc.GetElement(new ElementId(1)) as Level };
            var map = new Dictionary<ElementId, List<NetHeightAnalysis.EleInfo>> { { new ElementId(20), new List<NetHeightAnalysis.EleInfo> { info } } };
            var file = Path.Combine(dir, Path.GetFileNameWithoutExtension(doc.PathName), "20-1.docx");
            prepare?.Invoke(file);
            Call(bll, "WriteWord", Autodesk.Revit.ApplicationServices.LanguageType.English_USA, doc, 2.5, map, 1);
            return file;
        }

        [Fact]
        public void NetHeightReportWritesOneLandscapeDocumentPerElementWithItsPicturesAndHeights()
        {
            Open(out var doc);
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "net-height-report-" + Guid.NewGuid())).FullName;
            var xml = DocumentXml(WriteReport(doc, dir, "Li"));
            Assert.Contains("Level:Level 1", xml);
            Assert.Contains("Grid:A-1", xml);
            Assert.Contains("CheckRange:2.5m", xml);
            // Splitting on "<a:blip " gives one more piece than there are occurrences, so 2 means
            // both the section and the plan pictures are embedded.
            Assert.Equal(2, xml.Split(new[] { "<a:blip " }, StringSplitOptions.None).Length - 1);
            Assert.Contains("w:orient=\"landscape\"", xml);
        }

        [Fact]
        public void NetHeightReportFillsTheBookmarksOfAnExistingDocumentAndDropsTheCheckersHash()
        {
            Open(out var doc);
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "net-height-report-" + Guid.NewGuid())).FullName;
            var file = WriteReport(doc, dir, "#Wang", path =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var w = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
                {
                    var body = new DocumentFormat.OpenXml.Wordprocessing.Body();
                    int id = 0;
                    // With ++id, the three bookmarks get ids 1, 2 and 3. Each BookmarkEnd reuses
                    // the id already raised by its start, which pairs them.
                    foreach (var name in new[] { "documentName", "checker", "datatime" })
                    {
                        body.Append(new DocumentFormat.OpenXml.Wordprocessing.Paragraph(
                            new DocumentFormat.OpenXml.Wordprocessing.BookmarkStart { Name = name, Id = (++id).ToString() },
                            new DocumentFormat.OpenXml.Wordprocessing.BookmarkEnd { Id = id.ToString() }));
                    }
                    w.AddMainDocumentPart().Document = new DocumentFormat.OpenXml.Wordprocessing.Document(body);
                }
            });
            var xml = DocumentXml(file);
            // The checker was given as "#Wang". The bookmark must hold Wang with the hash sign
            // left out.
            Assert.Contains(">Wang<", xml);
            Assert.DoesNotContain("#Wang", xml);
            // The date bookmark must start with the current date written as yyyy-MM-dd.
            Assert.Contains(">" + DateTime.Now.ToString("yyyy-MM-dd"), xml);
        }

        [Fact]
        public void WordSettingsProposeTheModelsReportNameAndHandBackTheChoices()
        {
            var uiapp = Open(out var doc);
            var form = new NetHeightAnalysis.FormWordSettng { uiDoc = uiapp.ActiveUIDocument };
            Call(form, "FormWordSettng_Load", null, EventArgs.Empty);
            T Box<T>(string name) => (T)typeof(NetHeightAnalysis.FormWordSettng).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // The proposed name is the document title up to its first dot, followed by the fixed
            // suffix. For example, a title a.b gives a plus the suffix.
            Assert.Equal(doc.Title.Split('.')[0] + "局部净高分析", Box<System.Windows.Forms.TextBox>("textBox_WordName").Text);
            Box<System.Windows.Forms.TextBox>("textBox_Path").Text = "/tmp/reports";
            Box<System.Windows.Forms.TextBox>("textBox_Checker").Text = "Li";
            Call(form, "button_Ok_Click", null, EventArgs.Empty);
            Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
            Assert.Equal(("/tmp/reports", doc.Title.Split('.')[0] + "局部净高分析", "Li"), (form.path, form.docName, form.checker));
        }

        // ---- MellaLia: the winder options and their reference line ----

        [Fact]
        public void WinderCommandOpensItsOptionsForTheViewLevelAndThePlatformLinesGetAStairsSubcategory()
        {
            var uiapp = Open(out var doc);
            string message = "";
            Assert.Equal(Result.Succeeded, new MellaLia.command().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            // The command opens the form modelessly, so it is found among the open forms. It is
            // closed before the asserts so that a failing assert leaves no form open.
            var form = System.Windows.Forms.Application.OpenForms.OfType<MellaLia.WinderOptions>().Single();
            form.Close();
            Assert.Equal(1, form.ViewLevel.Id.IntegerValue);
            // AddCategory needs an open transaction. It must return a subcategory named
            // Winder.Bcsx whose parent is the Stairs category.
            var sub = InTransaction(doc, () => MellaLia.DrawLine0.AddCategory(doc, Revit.SDK.Samples.WinderStairs.CS.Winder.Bcsx, BuiltInCategory.OST_Stairs));
            Assert.Equal((Revit.SDK.Samples.WinderStairs.CS.Winder.Bcsx, (int)BuiltInCategory.OST_Stairs), (sub.Name, sub.Parent.Id.IntegerValue));
        }

        [Fact]
        public void WinderReferenceLineIsDrawnAndItsLengthShownAsRunOrWidth()
        {
            var uiapp = Open(out var doc);
            var form = new MellaLia.WinderOptions(new ExternalCommandData(uiapp), "", new ElementSet(), null);
            var draw = new MellaLia.DrawLine0 { createList = new List<ElementId>(), winder = form };
            // These two queued points are the two clicks of the reference line, 10 ft apart along
            // X. 10 × 304.8 = 3048, the length shown in millimetres.
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(0, 0, 0));
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(10, 0, 0));
            draw.Execute(uiapp);
            Assert.Equal("3048", form.labelforlength.Text);
            Assert.IsAssignableFrom<ModelCurve>(doc.GetElement(draw.createList.Single()));
            // With isWidth set, the length goes to the width label. The next points are 5 ft
            // apart, and 5 × 304.8 = 1524.
            draw.isWidth = true;
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(0, 0, 0));
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(0, 5, 0));
            draw.Execute(uiapp);
            Assert.Equal("1524", form.labelforwidth.Text);
            // Each Execute records the id of the line it drew, so two runs give two ids.
            Assert.Equal(2, draw.createList.Count);
        }

        // ---- FixedDimension: dimensions redrawn as detail lines and a text ----

        private static Result RunFixedDimension(UIApplication uiapp, int picked, out string message)
        {
            // The command's pick answers with this single id, so each run handles exactly one
            // element.
            uiapp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { new ElementId(picked) });
            message = "";
            return new FixedDimension.FixedDimensionCmd().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        [Fact]
        public void FixedDimensionRedrawsADimensionAsGroupedDetailLinesAndTextAndDrawsNothingForOtherPicks()
        {
            var uiapp = Open(out var doc);
            var dim = Dimension(doc, 31, 32, 30);
            Assert.Equal(Result.Succeeded, RunFixedDimension(uiapp, dim.Id.IntegerValue, out _));
            var group = new FilteredElementCollector(doc).OfClass(typeof(Group)).Single();
            // The redrawn dimension is four detail curves, all in one group.
            Assert.Equal(4, new FilteredElementCollector(doc).OfClass(typeof(DetailCurve)).Count(e => e.GroupId == group.Id));
            // Picking wall 20 must still succeed. The grouped text checked next, 3048 (10 ft in
            // millimetres), must remain the only one.
            Assert.Equal(Result.Succeeded, RunFixedDimension(uiapp, 20, out _));
            Assert.Equal("3048", new FilteredElementCollector(doc).OfClass(typeof(TextNote)).Cast<TextNote>().Single(t => t.GroupId == group.Id).Text);
        }

        // ---- Dim library: one test per purpose group ----

        [Fact]
        public void DimXyzMathMeasuresProjectsAndMovesInMillimetres()
        {
            // Checks perpendicular directions: X and Y are perpendicular, while X and (1, 1, 0),
            // at 45°, are not.
            Assert.True(XYZ.BasisX.IsPerpendicular(XYZ.BasisY));
            Assert.False(XYZ.BasisX.IsPerpendicular(new XYZ(1, 1, 0)));
            // Point (2, 3) lies 3 ft from the X axis, which the line covers from 0 to 10.
            Assert.Equal(3.0, new XYZ(2, 3, 0).DistanceToLine(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))), 6);
            // MoveByX takes millimetres: 304.8 mm is 1 ft, so the origin moves to X = 1.
            Assert.Equal(1.0, new XYZ(0, 0, 0).MoveByX(304.8).X, 6);
            // A vector with no Z part is parallel with the XOY plane; the Z axis is not.
            Assert.True(new XYZ(1, 1, 0).IsParallelWithXoy());
            Assert.False(XYZ.BasisZ.IsParallelWithXoy());
        }

        [Fact]
        public void DimLinesFindCrossingsCollinearityAndTheFarthestPoints()
        {
            var lines = new[] { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0)), Line.CreateBound(new XYZ(5, -5, 0), new XYZ(5, 5, 0)) };
            // The horizontal line and the vertical one at X = 5 cross once, at (5, 0, 0).
            var crossing = lines.GetAllIntersectPts().Single();
            Assert.True(crossing.IsAlmostEqualTo(new XYZ(5, 0, 0)));
            // A line shifted 0.01 in Y still counts as collinear with the tolerance of 10. The
            // perpendicular line does not.
            Assert.True(lines[0].IsAlmostCollinear(Line.CreateBound(new XYZ(20, 0.01, 0), new XYZ(30, 0.01, 0)), 10));
            Assert.False(lines[0].IsAlmostCollinear(lines[1], 10));
            // Of X = 0, 3 and 9, the farthest pair is 0 and 9.
            var far = new[] { new XYZ(0, 0, 0), new XYZ(3, 0, 0), new XYZ(9, 0, 0) }.GetMaxDistancePts();
            Assert.Contains(far, p => p.X == 0);
            Assert.Contains(far, p => p.X == 9);
        }

        [Fact]
        public void DimFacesAndElementsGiveTheUpFacesAndKnowWalls()
        {
            Open(out var doc);
            var wall = doc.GetElement(new ElementId(20));
            var up = wall.GetToUpFace();
            Assert.NotEmpty(up);
            // Every face returned must face straight up.
            Assert.All(up, f => Assert.True(f.FaceNormal.IsAlmostEqualTo(XYZ.BasisZ)));
            // The first upward face has four points: a rectangular top.
            Assert.Equal(4, up[0].Pts().Count);
            // Cuts the wall with the horizontal plane at z = 20, with no transform applied. Every
            // cut curve must lie at that height.
            var cut = wall.CurvesInPlane(Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, 20)), doc, Transform.Identity);
            Assert.NotEmpty(cut);
            Assert.All(cut, c => Assert.Equal(20.0, c.GetEndPoint(0).Z, 6));
            Assert.True(wall.IsWall());
            Assert.False(doc.GetElement(new ElementId(10)).IsWall());
        }

        [Fact]
        public void DimComparersGroupCollinearDimensionsAndKeepOthersApart()
        {
            Open(out var doc);
            // a and b share both references and the line at y = 30, so they are collinear. c runs
            // parallel at y = 60 and must fall in another group.
            var a = Dimension(doc, 20, 21, 30);
            var b = Dimension(doc, 20, 21, 30);
            var c = Dimension(doc, 20, 21, 60);
            var comparer = new CollinearEqualityComparer();
            Assert.True(comparer.Equals(a, b));
            Assert.False(comparer.Equals(a, c));
        }
        // ---- ValraVo: the "Align" handler moves the chosen elements ----

        [Fact]
        public void AlignHandlerMovesTheElementsOntoTheTargetsLineAndClearsTheStatus()
        {
            var uiapp = Open(out var doc);
            // UIData is static and shared across tests, so each test that uses the handler sets
            // its App and Document first.
            ValraVo.UIData.App = uiapp;
            ValraVo.UIData.Document = doc;
            var status = ValraVo.AlignClass.GetStatus();
            status.elementids = new List<ElementId> { new ElementId(21) };
            status.alignType = ValraVo.AlignType.Horizontal;
            status.isAligned = true;
            // Element 21 ends up at Y = 12, the Y of the second move point, with its start X at 0
            // unchanged.
            status.MovePoints.AddRange(new[] { new XYZ(0, 20, 0), new XYZ(5, 12, 0) });
            new ValraVo.ExternalEventHandler().Execute(uiapp);
            var line = ((LocationCurve)doc.GetElement(new ElementId(21)).Location).Curve;
            Assert.Equal(12.0, line.GetEndPoint(0).Y, 6);
            Assert.Equal(0.0, line.GetEndPoint(0).X, 6);
            // After running, the handler leaves the shared status with no element ids, so the next
            // run starts clean.
            Assert.Empty(ValraVo.AlignClass.GetStatus().elementids);
        }

        [Fact]
        public void AlignToolsCommandIsRefusedWithoutThePermissionAndOpensNoForm()
        {
            var uiapp = Open(out _);
            string message = "";
            Assert.Equal(Result.Cancelled, new ValraVo.cmd_AlignTools().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<ValraVo.FormTools>());
        }

        private static ValraVo.FormTools AlignForm(out Document doc, params int[] selected)
        {
            // Loads align.json instead of model.json. The selection order given in the call
            // matters: the first id is what a pick of the reference element answers.
            // ExternalEvent.Host is set so that stub calls that look up the host's active document
            // find this one.
            var uiapp = new UIApplication(new RevitApp());
            doc = uiapp.Application.OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "AnalysisPanel", "align.json"));
            uiapp.ActiveUIDocument = new UIDocument(doc);
            uiapp.ActiveUIDocument.Selection.SetElementIds(selected.Select(id => new ElementId(id)).ToList());
            ExternalEvent.Host = uiapp;
            ValraVo.UIData.App = uiapp;
            ValraVo.UIData.Document = doc;
            var handler = new ValraVo.ExternalEventHandler();
            return new ValraVo.FormTools(ExternalEvent.Create(handler), handler);
        }

        private static void SetText(ValraVo.FormTools form, string field, string text)
        {
            ((System.Windows.Forms.Control)typeof(ValraVo.FormTools).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text = text;
        }

        private static XYZ At(Document doc, int id) => ((LocationPoint)doc.GetElement(new ElementId(id)).Location).Point;

        [Fact]
        public void AlignFormTopAlignsTheSelectionThroughTheHandlerAndUndoAsksForOneStep()
        {
            var form = AlignForm(out var doc, 401, 402, 403);
            form.Show();
            SetText(form, "tbAlignOffset", "0");
            Call(form, "topBtn_Click", null, EventArgs.Empty);
            Call(form, "returnBtn_Click", null, EventArgs.Empty);
            form.Dispose();
            // Top alignment sets every Y to 5 and leaves X alone, which the check of 403 at X = 10
            // confirms.
            Assert.All(new[] { 401, 402, 403 }, id => Assert.Equal(5.0, At(doc, id).Y, 6));
            Assert.Equal(10.0, At(doc, 403).X, 6);
            // The stub only records undo requests, so the form's undo shows up as (undo true, one
            // step). The request list is shared by all tests, so only its last entry is read.
            Assert.Equal((true, 1), UIFrameworkServices.QuickAccessToolBarService.Requests.Last());
            // The selection must still hold all three ids after the align and the undo.
            Assert.Equal(3, ValraVo.UIData.App.ActiveUIDocument.Selection.GetElementIds().Count);
        }

        [Fact]
        public void AlignFormAlignsToThePickedElementWithTheOffsetOrToTheCentreOfTheWholeSelection()
        {
            var form = AlignForm(out var doc, 401, 402, 403);
            ((System.Windows.Forms.CheckBox)typeof(ValraVo.FormTools).GetField("isSelectElementChecked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
            // The offset is in millimetres: 304.8 mm is 1 ft. The picked 401 stays at X = 0, and
            // the other two land 1 ft away, at X = 1.
            SetText(form, "tbAlignOffset", "304.8");
            Call(form, "leftBtn_Click", null, EventArgs.Empty);
            Assert.Equal(0.0, At(doc, 401).X, 6);
            Assert.Equal(1.0, At(doc, 402).X, 6);
            Assert.Equal(1.0, At(doc, 403).X, 6);

            form = AlignForm(out doc, 401, 402, 403);
            SetText(form, "tbAlignOffset", "304.8");
            // Without the check box, the centre of the whole selection is the target, so all three
            // end at Y = 2.5.
            Call(form, "centerHBtn_Click", null, EventArgs.Empty);
            Assert.All(new[] { 401, 402, 403 }, id => Assert.Equal(2.5, At(doc, id).Y, 6));
        }

        [Fact]
        public void AlignFormDistributesEvenlyOrByTheGivenSpacingAndUntangleMovesOnlyOverlaps()
        {
            // The ids are selected out of order. The expected X values, 0, 5 and 10, mean the
            // result follows position, not selection order: the end elements stay at 0 and 10, and
            // the middle one moves to 5.
            var form = AlignForm(out var doc, 403, 401, 402);
            SetText(form, "tbEvenDistance", "0");
            Call(form, "distributeHBtn_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { 0.0, 5.0, 10.0 }, new[] { 401, 402, 403 }.Select(id => Math.Round(At(doc, id).X, 6)));

            form = AlignForm(out doc, 401, 402, 403);
            ((System.Windows.Forms.CheckBox)typeof(ValraVo.FormTools).GetField("isSelectElementChecked", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
            // Spacing of 304.8 mm, with 401 as the picked reference since it is selected first.
            SetText(form, "tbEvenDistance", "304.8");
            Call(form, "distributeVBtn_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { 0.0, 2.0, 4.0 }, new[] { 401, 402, 403 }.Select(id => Math.Round(At(doc, id).Y, 6)));

            // 404 is added to the selection. The split moves only elements that overlap, giving X
            // values 0, 1, 3 and 10 for 401, 404, 402 and 403.
            form = AlignForm(out doc, 401, 404, 402, 403);
            Call(form, "splitHBtn_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { 0.0, 1.0, 3.0, 10.0 }, new[] { 401, 404, 402, 403 }.Select(id => Math.Round(At(doc, id).X, 6)));
        }

        // ---- AutoSpotDimension: the form hands its choices to the command ----

        [Fact]
        public void SpotDimensionFormConfirmsWithTheFloorChoicesAndRefusesWithoutAType()
        {
            var uiapp = Open(out _);
            var data = new AutoSpotDimensionAddin.IntermediateData();
            var form = new AutoSpotDimensionAddin.FrmSpotDimension(uiapp, data);
            var onlyLower = (System.Windows.Forms.CheckBox)typeof(AutoSpotDimensionAddin.FrmSpotDimension).GetField("chkbx_OnlyLowerFloor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            onlyLower.Checked = true;
            // The type name is global, so it is saved here and put back in finally for the tests
            // that follow.
            var typeName = AutoSpotDimensionAddin.GlobalParam.SpotDimensionTypeName;
            try
            {
                AutoSpotDimensionAddin.GlobalParam.SpotDimensionTypeName = "";
                // With an empty type name, OK must not close the dialog with DialogResult.OK.
                Call(form, "btn_OK_Click", null, EventArgs.Empty);
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                AutoSpotDimensionAddin.GlobalParam.SpotDimensionTypeName = typeName;
                Call(form, "btn_OK_Click", null, EventArgs.Empty);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                Assert.True(data.IsOnlyLowerFloor);
            }
            finally
            {
                AutoSpotDimensionAddin.GlobalParam.SpotDimensionTypeName = typeName;
            }
        }

        [Fact]
        public void CurveGroupsJoinCrossingCurvesAndKeepALoneCurveApart()
        {
            var a = Line.CreateBound(new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var b = Line.CreateBound(new XYZ(5, -5, 0), new XYZ(5, 5, 0));
            var c = Line.CreateBound(new XYZ(0, 50, 0), new XYZ(10, 50, 0));
            // a and b cross at (5, 0, 0) and form one group. c, at y = 50, touches neither and
            // forms a second group on its own.
            var groups = AutoSpotDimensionAddin.CurveUtility.CurveGroupSuite.CurveGroupManger.GroupCurvesByIntersection(new List<Curve> { a, b, c });
            Assert.Equal(2, groups.Count);
            Assert.Equal(2, groups[0].Count);
            Assert.Same(c, groups[1].Single());
        }

        // ---- ModelingTools: the flue form lists the levels from lowest to highest ----

        [Fact]
        public void FlueCommandOpensItsFormWithTheLowestAndHighestLevelsChosen()
        {
            var uiapp = Open(out _);
            string message = "";
            Assert.Equal(Result.Succeeded, new ModelingTools.CmdFlue().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            var form = System.Windows.Forms.Application.OpenForms.OfType<ModelingTools.FormFlue>().Single();
            try
            {
                var field = typeof(ModelingTools.FormFlue).GetField("cbTopLevels", BindingFlags.Instance | BindingFlags.NonPublic);
                var top = (System.Windows.Forms.ComboBox)field.GetValue(form);
                var bottom = (System.Windows.Forms.ComboBox)typeof(ModelingTools.FormFlue).GetField("cbBottomLevels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal("Level 1", bottom.SelectedItem);
                Assert.Equal(1, top.SelectedIndex);
            }
            finally
            {
                // The form was opened by the command, so it is closed even when an assert fails.
                form.Close();
            }
        }

        // ---- ValraVo: Esc during the handler's pick, and the distance dialog's feet and inches ----

        [Fact]
        public void AlignHandlerLeavesTheElementsAndClearsTheStatusWhenThePickIsCancelled()
        {
            var uiapp = Open(out var doc);
            ValraVo.UIData.App = uiapp;
            ValraVo.UIData.Document = doc;
            var status = ValraVo.AlignClass.GetStatus();
            status.elementids = new List<ElementId> { new ElementId(20), new ElementId(21) };
            status.alignType = ValraVo.AlignType.Horizontal;
            status.MovePoints.AddRange(new[] { new XYZ(0, 20, 0), new XYZ(5, 12, 0) });
            // Nothing selected: the pick of the element to move ends as Esc does.
            new ValraVo.ExternalEventHandler().Execute(uiapp);
            // The pick was cancelled, so element 21 keeps its start at Y = 20.
            Assert.Equal(20.0, ((LocationCurve)doc.GetElement(new ElementId(21)).Location).Curve.GetEndPoint(0).Y, 6);
            Assert.Empty(ValraVo.AlignClass.GetStatus().elementids);
            // A cancelled pick also empties the move points, not just the element ids.
            Assert.Empty(ValraVo.AlignClass.GetStatus().MovePoints);
        }

        [Fact]
        public void DistanceDialogReadsFeetAndInchesAsFeet()
        {
            using (var form = new ValraVo.FormDistance())
            {
                ((System.Windows.Forms.TextBox)typeof(ValraVo.FormDistance).GetField("textBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text = "5'6";
                Call(form, "button1_Click", null, EventArgs.Empty);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                Assert.Equal(5.5, form.Distance, 6);
            }
        }
    }
}
