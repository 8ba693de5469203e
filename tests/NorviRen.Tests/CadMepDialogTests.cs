/*
 * Exercises the MEP dialogs that turn a linked drawing's layers into Revit elements, against a
 * document loaded from a JSON fixture. Each test calls Open for a fresh document, application and
 * UI application. It builds a form and gives it the drawing instance 80, a layer name and a type
 * or level. It then calls GenModel and checks the returned count and the geometry of the elements
 * that were made. The command test compares total element counts around Execute. The last test
 * clicks a dialog's OK button while a timer closes any modal box that would block it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class CadMepDialogTests
    {
        /// <summary>
        /// Fixture files are looked up in data/CadMep beside the test assembly, so they must be
        /// copied to the output folder.
        /// </summary>
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(CadMepDialogTests).Assembly.Location), "data", "CadMep", name);

        /// <summary>
        /// Every test calls this and gets its own document, so elements made in one test never show
        /// up in another.
        /// </summary>
        private static (RevitApplication app, Document doc, UIApplication uiapp) Open()
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile("mep-plan.json"));
            // The opened document is set as the active UI document, so forms built from uiapp work
            // on the same document the test inspects.
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            // The host is a static, so each Open call replaces the one set by the test before it.
            ExternalEvent.Host = uiapp;
            return (app, doc, uiapp);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the id belongs to an element of another class,
        /// so each id below is tied to the type it is read as.
        /// </summary>
        private static T Get<T>(Document doc, int id) where T : Element => (T)doc.GetElement(new ElementId(id));

        private static List<T> All<T>(Document doc) where T : Element
            => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        private static Curve CurveOf(Element e) => ((LocationCurve)e.Location).Curve;

        /// <summary>
        /// Find searches nested controls too, and Single throws if the name matches no control or
        /// more than one.
        /// </summary>
        private static void SetText(System.Windows.Forms.Form frm, string name, string text)
            => frm.Controls.Find(name, true).Single().Text = text;

        // --- the licence gate stays in force ---

        [Fact]
        public void CableTrayCommandStopsAtTheLicenceCheck()
        {
            var (_, doc, uiapp) = Open();
            // All elements are counted, not one category, so any element the command left behind
            // would change the total.
            var count = new FilteredElementCollector(doc).ToElementIds().Count;
            string message = "";
            // The command reports success even though it builds nothing, so success alone does not
            // show that work was done.
            Assert.Equal(Result.Succeeded, new CommandCabelTray().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            // An unchanged count is what shows the licence check stopped the command before any
            // model work.
            Assert.Equal(count, new FilteredElementCollector(doc).ToElementIds().Count);
        }

        // --- behind the check: the dialogs build MEP elements from the drawing's layers ---

        [Fact]
        public void CableTrayDialogLaysTraysAlongTheLayerAtTheHeight()
        {
            var (app, doc, _) = Open();
            using (var frm = new frmCableTraySystem())
            {
                // The form reads the Revit application from this property and not from a
                // constructor argument, so it has to be set before GenModel.
                frm.UpApplication = app;
                // The last argument is the offset: the expected z of 13 is 10 plus 3, and 10 is
                // the height that the floor heating and conduit checks below also take for level
                // 2.
                Assert.Equal(1, frm.GenModel(Get<ImportInstance>(doc, 80), "TRAY", Get<CableTrayType>(doc, 14), Get<Level>(doc, 2), 3));
            }
            // Single also proves that the one line on TRAY gave exactly one tray.
            var tray = All<CableTray>(doc).Single();
            Assert.Equal(14, tray.GetTypeId().IntegerValue);
            Assert.True(CurveOf(tray).GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 5, 13)));
            Assert.True(CurveOf(tray).GetEndPoint(1).IsAlmostEqualTo(new XYZ(30, 5, 13)));
        }

        [Fact]
        public void DuctDialogMakesADuctBetweenEachPairOfParallelSideLines()
        {
            var (app, doc, _) = Open();
            using (var frm = new frmDuct())
            {
                frm.UpApplication = app;
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                frm.SideLayers.Add("DUCT");
                // The returned 1 is the number of ducts, not the number of DUCT lines, which a
                // pair of side lines yields together.
                Assert.Equal(1, frm.GenModel());
            }
            var duct = All<Duct>(doc).Single();
            Assert.Equal(2, duct.Width, 6);
            Assert.True(CurveOf(duct).GetEndPoint(0).IsAlmostEqualTo(new XYZ(5, 21, 10)));
            Assert.True(CurveOf(duct).GetEndPoint(1).IsAlmostEqualTo(new XYZ(30, 21, 10)));
        }

        [Fact]
        public void WireDialogDrawsAWireInTheActiveViewThroughEachLine()
        {
            var (_, doc, uiapp) = Open();
            using (var frm = new FormWire(uiapp))
            {
                // Offset 0 on the PIPE layer gives 2 wires, and the vertex checked below sits at z
                // 0.
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "PIPE", Get<WireType>(doc, 17), Get<Level>(doc, 2), 0));
            }
            // Last takes the final wire in collector order, so this check relies on that order.
            var wire = All<Wire>(doc).Last();
            Assert.Equal(17, wire.GetTypeId().IntegerValue);
            // Only the second vertex is checked, at (20, 10, 0).
            Assert.True(wire.Vertices[1].IsAlmostEqualTo(new XYZ(20, 10, 0)));
        }

        [Fact]
        public void RiserPipeDialogRaisesAVerticalPipeAtEachSymbolCentre()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormLiGuanPipe(uiapp))
            {
                // Level 1 with offset 10 gives pipes from z 0 to z 10, so level 1 is taken to sit
                // at height 0.
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "RISER", Get<PipeType>(doc, 10), Get<Level>(doc, 1), 10));
            }
            // Pipes are sorted by start X so that each symbol's pipe can be indexed no matter what
            // order the collector returns.
            var pipes = All<Pipe>(doc).OrderBy(p => CurveOf(p).GetEndPoint(0).X).ToList();
            Assert.True(CurveOf(pipes[0]).GetEndPoint(0).IsAlmostEqualTo(new XYZ(5, 5, 0)));
            Assert.True(CurveOf(pipes[0]).GetEndPoint(1).IsAlmostEqualTo(new XYZ(5, 5, 10)));
            // The second symbol centre is at (11, 10), so the two RISER symbols give pipes at x 5
            // and x 11.
            Assert.True(CurveOf(pipes[1]).GetEndPoint(0).IsAlmostEqualTo(new XYZ(11, 10, 0)));
        }

        [Fact]
        public void RiserDuctDialogRaisesVerticalDuctsOfTheChosenType()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormLiGuanDuct(uiapp))
            {
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "RISER", Get<DuctType>(doc, 12), Get<Level>(doc, 1), 10));
            }
            // Only the type is checked here; the positions match those in the riser pipe test.
            Assert.All(All<Duct>(doc), d => Assert.Equal(12, d.GetTypeId().IntegerValue));
        }

        [Fact]
        public void HoleDialogPlacesTheHoleFamilyAtEachSymbolCentre()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormJSJ(uiapp))
            {
                // Offset 3 on level 1 puts each placed instance at z 3, at the same two symbol
                // centres as the riser pipes.
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "RISER", Get<FamilySymbol>(doc, 16), Get<Level>(doc, 1), 3));
            }
            var points = All<FamilyInstance>(doc).Select(f => ((LocationPoint)f.Location).Point).OrderBy(p => p.X).ToList();
            Assert.True(points[0].IsAlmostEqualTo(new XYZ(5, 5, 3)));
            Assert.True(points[1].IsAlmostEqualTo(new XYZ(11, 10, 3)));
        }

        [Fact]
        public void SprinklerPipeDialogSplitsLongLinesAndAlignsThePipeTop()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormPipeSystem(uiapp))
            {
                frm.Show();
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                frm.PipeLayer = "PIPE";
                // Split length 3048 mm is 10 ft, so a 20 ft line splits into 0 to 10 and 10 to 20.
                SetText(frm, "textBox_SplitLength", "3048");
                // 304.8 mm gives a 1 ft diameter, so the radius is 0.5 ft.
                SetText(frm, "comboBox_AllDiameter", "304.8");
                ((System.Windows.Forms.ComboBox)frm.Controls.Find("comboBox_PipeAlignType", true).Single()).SelectedIndex = 1;
                // 3 counts the pieces after splitting, not the number of PIPE lines.
                Assert.Equal(3, frm.GenModel());
            }
            // Sorting by start Y and then X puts the split pieces of the y 0 line first, in order
            // along X.
            var pipes = All<Pipe>(doc).Select(CurveOf).OrderBy(c => c.GetEndPoint(0).Y).ThenBy(c => c.GetEndPoint(0).X).ToList();
            Assert.True(pipes[0].GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 0, 9.5)));
            Assert.True(pipes[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, 0, 9.5)));
            // The second piece ends at x 20, so the split leaves no gap.
            Assert.True(pipes[1].GetEndPoint(1).IsAlmostEqualTo(new XYZ(20, 0, 9.5)));
        }

        [Fact]
        public void FloorHeatingDialogDrawsPipesOfTheLayerOnTheViewLevel()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormDiNuanSystem(uiapp))
            {
                frm.Show();
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                frm.PipeLayer = "PIPE";
                SetText(frm, "textBox_AllDiameter", "20");
                Assert.Equal(2, frm.GenModel());
            }
            var pipes = All<Pipe>(doc);
            Assert.Equal(2, pipes.Count);
            // Every pipe gets the level id 2 used by the active view, without any level being
            // passed in.
            Assert.All(pipes, p => Assert.Equal(2, p.LevelId.IntegerValue));
            Assert.All(pipes, p => Assert.Equal(20 / 304.8, p.Diameter, 6));
            // pipes[1] is picked by collector order, and its end at z 10 is level 2's height.
            Assert.True(CurveOf(pipes[1]).GetEndPoint(1).IsAlmostEqualTo(new XYZ(20, 10, 10)));
        }

        [Fact]
        public void ConduitDialogDrawsConduitsAtTheOffsetAndRefusesWithoutALayer()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormConduitSystem(uiapp))
            {
                frm.Show();
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                // With no PipeLayer set, GenModel returns 0 and creates no conduit.
                Assert.Equal(0, frm.GenModel());
                Assert.Empty(All<Conduit>(doc));
                frm.PipeLayer = "PIPE";
                // The same form instance succeeds once the layer is set, so the earlier refusal
                // left nothing behind that blocks a retry.
                Assert.Equal(2, frm.GenModel());
            }
            var conduits = All<Conduit>(doc);
            // No type was passed, yet every conduit gets type 15.
            Assert.All(conduits, c => Assert.Equal(15, c.GetTypeId().IntegerValue));
            // The offset is 300 mm, so the start z is level 2's 10 ft plus 300 / 304.8 ft.
            Assert.True(CurveOf(conduits[0]).GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 0, 10 + 300 / 304.8)));
        }

        // --- the profile family source dialog: OK takes the section parameters, type formula and fire grade as entered ---

        [Fact]
        public void FamilySourceDialogAcceptsTheFormulaAndGradeEnteredOnIt()
        {
            var (_, doc, _) = Open();
            // IsRect is set in the initializer, before Show, so the form is shown already knowing
            // whether the profile is rectangular.
            using (var frm = new FormDWGFamilySource { ActiveDoc = doc, IsRect = true })
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                frm.Show();
                SetText(frm, "cbWidthParameter", "宽度");
                SetText(frm, "cbLengthParameter", "长度");
                SetText(frm, "cbHeightParameter", "高度");
                // The formula text is later checked word for word against typeFormula.
                SetText(frm, "tbTypeFormula", "new_宽度x高度");
                ((System.Windows.Forms.RadioButton)frm.Controls.Find("radioButton_GradeMulti", true).Single()).Checked = true;
                // A refusal is a modal message box: the timer closes it as a person would.
                timer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f != frm && f.Visible).ToList().ForEach(f => f.Close());
                // A 50 ms interval lets the timer fire while a modal box opened by the click is
                // running its own message loop.
                timer.Start();
                ((System.Windows.Forms.Button)frm.Controls.Find("btnOK", true).Single()).PerformClick();
                // OK means validation accepted the entered parameters; if it refused, the timer
                // would have closed the box and the result would differ.
                Assert.Equal(System.Windows.Forms.DialogResult.OK, frm.DialogResult);
                Assert.Equal("new_宽度x高度", frm.typeFormula);
                // Checking the multi radio button gives colFCGrade a value of 2.
                Assert.Equal(2, frm.colFCGrade);
            }
        }
    }
}
