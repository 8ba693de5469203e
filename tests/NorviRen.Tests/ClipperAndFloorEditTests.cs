/*
 * xUnit tests that run the floor-editing, clipping and clear-height add-in code against JSON
 * models and check the elements left in the document. Each test opens a fresh copy of room.json
 * through Open, so edits never carry from one test to the next. Model edits run inside a
 * Transaction that the test starts and commits itself, while private or internal form members are
 * reached by reflection. Box builds rectangles for the ClipperLib tests, and Floors counts what a
 * clip or crop leaves behind.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClipperLib;
using Xunit;

namespace NorviRen.Tests
{
    /// <summary>The ClipperLib replacement, floor clipping and cropping, floor from walls, the clear-height drawing handler.</summary>
    public class ClipperAndFloorEditTests
    {
        /// <summary>
        /// The path is resolved from the test assembly's own folder, so the data/FloorEditing
        /// models must be copied beside the built DLL.
        /// </summary>
        private static Document Open(string name)
        {
            string folder = Path.GetDirectoryName(typeof(ClipperAndFloorEditTests).Assembly.Location);
            return new Application().OpenDocumentFile(Path.Combine(folder, "data", "FloorEditing", name));
        }

        /// <summary>
        /// Corners run (x0,y0) → (x1,y0) → (x1,y1) → (x0,y1), which is counter-clockwise in a y-up
        /// frame when x1 &gt; x0 and y1 &gt; y0; for example, Box(10, 10, 30, 30) encloses 20 × 20
        /// = 400.
        /// </summary>
        private static List<IntPoint> Box(long x0, long y0, long x1, long y1) =>
            new List<IntPoint> { new IntPoint(x0, y0), new IntPoint(x1, y0), new IntPoint(x1, y1), new IntPoint(x0, y1) };

        /// <summary>
        /// Counts every Floor in the document, whichever level it is on.
        /// </summary>
        private static List<Floor> Floors(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(Floor)).Cast<Floor>().ToList();

        [Fact]
        public void ClipperDifferenceGivesOutlinesWithTheirHolesInATree()
        {
            var clipper = new Clipper();
            clipper.AddPaths(new List<List<IntPoint>> { Box(0, 0, 100, 100) }, PolyType.ptSubject, true);
            // The strip reaches past the square at both y = -10 and y = 110, so it severs the
            // square completely: the left piece spans x 0..49 and the right spans 51..100.
            clipper.AddPaths(new List<List<IntPoint>> { Box(49, -10, 51, 110), Box(10, 10, 30, 30) }, PolyType.ptClip, true);
            var tree = new PolyTree();

            clipper.Execute(ClipType.ctDifference, tree, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);

            // The strip cuts the square in two; the small square is a hole in the left piece.
            Assert.Equal(2, tree.Childs.Count);
            // The left piece is told apart by its right edge, which lies on the strip's left side
            // at x = 49.
            var left = tree.Childs.Single(n => n.Contour.Max(p => p.X) == 49);
            Assert.Single(left.Childs);
            Assert.True(left.Childs[0].IsHole);
            // Abs is needed because the hole's orientation is reversed, which makes its signed
            // area negative.
            Assert.Equal(400, System.Math.Abs(Clipper.Area(left.Childs[0].Contour)));
            Assert.Empty(tree.Childs.Single(n => n != left).Childs);
            Assert.Empty(Clipper.OpenPathsFromPolyTree(tree));
            // Flattening the tree yields the two pieces plus the one hole, 2 + 1 = 3 closed paths.
            Assert.Equal(3, Clipper.ClosedPathsFromPolyTree(tree).Count);
        }

        [Fact]
        public void ClipperOpenPathsAreClippedAsOpenNodesAndOpenClipsAreRefused()
        {
            var clipper = new Clipper();
            // An open path offered as a clip returns false, and the clipper still accepts the
            // paths added after it.
            Assert.False(clipper.AddPath(new List<IntPoint> { new IntPoint(0, 0), new IntPoint(10, 0) }, PolyType.ptClip, false));
            clipper.AddPath(new List<IntPoint> { new IntPoint(-50, 50), new IntPoint(150, 50) }, PolyType.ptSubject, false);
            clipper.AddPath(Box(0, 0, 100, 100), PolyType.ptClip, true);
            var tree = new PolyTree();

            clipper.Execute(ClipType.ctIntersection, tree);

            var open = Clipper.OpenPathsFromPolyTree(tree);
            Assert.Single(open);
            // The line from x = -50 to 150 at y = 50 is trimmed to the square's sides, 0 and 100;
            // the X values are sorted because the order of the ends is not checked.
            Assert.Equal(new long[] { 0, 100 }, open[0].Select(p => p.X).OrderBy(x => x));
            // Running the same clipper again through the overload without a solution argument
            // gives one result here.
            Assert.Single(clipper.Execute(ClipType.ctIntersection));
        }

        /// <summary>
        /// The picked edge of the (counter-clockwise) top face runs -Y, so edge direction x Z points out of the floor: the
        /// cuts still go into it, every 5 ft of its 10 ft depth, each with a 50 mm strip beyond it; the pieces replace it.
        /// </summary>
        [Fact]
        public void ClipFloorByNumberRebuildsTheFloorFromTheClippedOutline()
        {
            var doc = Open("room.json");
            var floor = (Floor)doc.GetElement(new ElementId(80));
            // This is the west edge of the floor, the only one whose two ends both lie at X = 30.
            Edge edge = new LorroVel.ClipFloor.FloorGeometry(floor).GetEdge().Cast<Edge>().First(e => e.AsCurve().GetEndPoint(0).X == 30 && e.AsCurve().GetEndPoint(1).X == 30);

            using (var t = new Transaction(doc, "Clip Floor"))
            {
                t.Start();
                // With 2 pieces over the 10 ft depth, the cut falls at x = 35. The 50 mm strip is
                // about 0.164 ft, so the second piece starts at 35.164.
                new LorroVel.ClipFloor.ClipFloorByNum().ClipFloorByNumFun(new UIDocument(doc), floor, edge, 2);
                t.Commit();
            }

            var boxes = Floors(doc).Select(f => f.get_BoundingBox(null)).OrderBy(b => b.Min.X).ToList();
            // Rounding to 3 decimals absorbs the inexact millimetre-to-foot conversion of the
            // strip.
            Assert.Equal(new[] { 30.0, 35, 35.164, 40 }, boxes.SelectMany(b => new[] { b.Min.X, b.Max.X }).Select(x => System.Math.Round(x, 3)));
            // The cuts run across X only, so every piece keeps the floor's full Y range of 0..6.
            Assert.All(boxes, b => Assert.Equal(new[] { 0.0, 6 }, new[] { b.Min.Y, b.Max.Y }));
            Assert.Null(doc.GetElement(new ElementId(80)));
        }

        [Fact]
        public void CropFloorByLineCutsTheFloorInTwoAlongTheLine()
        {
            var doc = Open("room.json");
            var floor = doc.GetElement(new ElementId(80));
            // The line runs from y = -2 to 8, past both Y sides of the floor, so it crosses the
            // floor completely.
            var line = Line.CreateBound(new XYZ(35, -2, 0.5), new XYZ(35, 8, 0.5));

            using (var t = new Transaction(doc, "crop"))
            {
                t.Start();
                new CropByLine.CropFloorByLine(doc, floor, new[] { line }).executeCrop();
                t.Commit();
            }

            var floors = Floors(doc);
            Assert.Equal(2, floors.Count);
            Assert.DoesNotContain(floors, f => f.Id.IntegerValue == 80);
        }

        /// <summary>The command's form ends its Load with user32 window calls that Mono lacks: this runs what it does per picked point.</summary>
        [Fact]
        public void FloorAClickMakesTheFloorInsideTheWallsRoundThePickedPoint()
        {
            var doc = Open("room.json");
            // FindOutline and CreateFloor read their settings from the form, so its doc must be
            // set before either is called.
            var form = new FloorAClick.FormFloorAClick { doc = doc };

            // The point (5, 5) lies inside the 20 × 10 room whose wall centrelines start at the
            // origin.
            var outline = FloorAClick.CmdFloorAClick.FindOutline(doc, new XYZ(5, 5, 0), form);
            var made = FloorAClick.CmdFloorAClick.CreateFloor(doc, outline, form);

            var box = made.get_BoundingBox(null);
            // Outer faces of the 0.656 ft walls (outline 1, no offset).
            Assert.Equal(-0.328, box.Min.X, 3);
            Assert.Equal(20.328, box.Max.X, 3);
            Assert.Equal(10.328, box.Max.Y, 3);
        }

        [Fact]
        public void FloorAClickFindsNoOutlineOutsideTheWalls()
        {
            var doc = Open("room.json");
            // The point (25, 5) lies beyond the room's east wall at x = 20, so no closed loop
            // surrounds it.
            Assert.Null(FloorAClick.CmdFloorAClick.FindOutline(doc, new XYZ(25, 5, 0), new FloorAClick.FormFloorAClick()));
        }

        [Fact]
        public void FloorAClickUsesTheWallTypesThatTheSelectButtonsLeaveChecked()
        {
            var doc = Open("room.json");
            var form = new FloorAClick.FormFloorAClick { doc = doc };
            // The list is a private field, so it is read by reflection and filled here by hand.
            var wallTypes = (System.Windows.Forms.CheckedListBox)typeof(FloorAClick.FormFloorAClick).GetField("checkedListBox_WallType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // This calls the private click handler directly, with a null sender and empty event
            // args.
            void Click(string button) => typeof(FloorAClick.FormFloorAClick).GetMethod(button + "_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, System.EventArgs.Empty });
            wallTypes.Items.AddRange(new FilteredElementCollector(doc).OfClass(typeof(WallType)).ToArray());
            wallTypes.SetItemChecked(0, true);
            wallTypes.SelectedIndex = 0;

            // Walls of type "200" alone leave the west side open; all four close the room.
            Click("button_WallTypeAllChoose");
            Assert.NotNull(FloorAClick.CmdFloorAClick.FindOutline(doc, new XYZ(5, 5, 0), form));
            // Inverting "all but item 1" leaves only item 1 checked.
            wallTypes.SetItemChecked(1, false);
            Click("button_WallTypeInverseChoose");
            Assert.Null(FloorAClick.CmdFloorAClick.FindOutline(doc, new XYZ(5, 5, 0), form));
            Click("button_WallTypeNoChoose");
            // With no type checked, the outline is found again, so an empty choice does not filter
            // the walls out.
            Assert.NotNull(FloorAClick.CmdFloorAClick.FindOutline(doc, new XYZ(5, 5, 0), form));
        }

        [Fact]
        public void FloorAClickKeepsTheElementsInsideARotatedCropBox()
        {
            var doc = Open("room.json");
            var view = doc.ActiveView;
            // A plan turned a quarter: the box's x runs along the model's y, its y against the model's x.
            view.CropBox = new BoundingBoxXYZ { Min = new XYZ(-1, -21, -1), Max = new XYZ(5, 1, 11), Transform = Transform.CreateRotation(XYZ.BasisZ, System.Math.PI / 2) };
            var walls = new FilteredElementCollector(doc).OfClass(typeof(Wall)).ToList();

            // ViewExtensionClass is not public, so the static method is found by name through the
            // form's assembly.
            var kept = typeof(FloorAClick.FormFloorAClick).Assembly.GetType("FloorAClick.ViewExtensionClass").GetMethod("IsInBoundingBoxElementList").Invoke(null, new object[] { view, walls });

            Assert.Equal(new[] { 100 }, ((List<Element>)kept).Select(e => e.Id.IntegerValue));
        }

        [Fact]
        public void TrusteeshipHandlerDrawsTheLoopOfTheModelLinesAndDeletesItAtTheEnd()
        {
            var doc = Open("room.json");
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            var data = new CaculateNetheight.Trusteeship.EEHData
            {
                Document = doc,
                MLs = new List<List<ElementId>> { Enumerable.Range(90, 4).Select(i => new ElementId(i)).ToList() },
            };
            var handler = new CaculateNetheight.Trusteeship.ExternalEventHandler(data);

            handler.Execute(uiapp);
            // The lengths of 10 and 20 are the short and long sides of the room's loop.
            Assert.Equal(4, data.TempElements.Count);
            var lengths = data.TempElements.Select(id => ((LocationCurve)doc.GetElement(id).Location).Curve.Length).OrderBy(l => l).ToArray();
            Assert.Equal(10, lengths[0], 3);
            Assert.Equal(20, lengths[3], 3);

            var drawn = data.TempElements.ToList();
            // Setting the flag turns the next Execute into a deletion of the drawn elements.
            data.IsTempDelete = true;
            handler.Execute(uiapp);
            Assert.Empty(data.TempElements);
            Assert.All(drawn, id => Assert.Null(doc.GetElement(id)));
        }

        [Fact]
        public void CropByLineRefusesWithoutALicenceAndLeavesTheModel()
        {
            var doc = Open("room.json");
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";

            // The command is called through IExternalCommand, as Revit would call it.
            var result = ((IExternalCommand)new CropByLine.CmdCropElem()).Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());

            Assert.Equal(Result.Failed, result);
            // The room still holds only its original floor, so nothing was cropped.
            Assert.Single(Floors(doc));
        }

        [Fact]
        public void BeamParameterRestoreFillsEachParameterOfTheBeamsPickedForItAfterTheNotice()
        {
            var doc = Open("room.json");
            var uiapp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            // The preselected beam 60 is the pick that the first fill consumes.
            uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(60) });
            string message = "";

            var result = new RenroNor.RestoreForBeamClearHeightCompute().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());

            var beam = doc.GetElement(new ElementId(60));
            Assert.True(result == Result.Succeeded, result.ToString());
            // Each of the four fills asks for its own pick: the selection goes to the first (ExtensionHeight); the others end as Esc does.
            Assert.Equal(3.0, beam.LookupParameter("ExtensionHeight").AsDouble());
            Assert.Equal("", beam.LookupParameter("FrontMark").AsString());
        }
    }
}
