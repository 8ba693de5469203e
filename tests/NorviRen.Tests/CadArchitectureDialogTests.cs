/*
 * Tests three dialog flows in the TorroTix architecture tools against a Revit model loaded from a
 * JSON data file: picking a floor in the DWG link dialog, placing foundation families at CAD block
 * points, and building beams and walls from layers of a linked drawing. Each test opens a fresh
 * document through Open, drives the forms' private handlers and fields by reflection, and then
 * checks the elements left in the document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;

namespace NorviRen.Tests
{
    /// <summary>TorroTix architecture: the link dialog's floors, foundations from CAD blocks, beams on their level; behind each licence check.</summary>
    public class CadArchitectureDialogTests
    {
        /// <summary>
        /// Builds a fresh application and UI document over the data file next to the test assembly,
        /// and sets ExternalEvent.Host so events raised by the forms run against this same
        /// UIApplication.
        /// </summary>
        private static (Document doc, UIApplication uiapp) Open()
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(CadArchitectureDialogTests).Assembly.Location), "data", "arch-plan.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (doc, uiapp);
        }

        /// <summary>
        /// Calls a private instance method by name; the tests pass null sender and event args to
        /// event handlers this way.
        /// </summary>
        private static void Invoke(object form, string method, params object[] args)
            => form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// Reads a private instance field by name and casts it, so a control's name change shows up
        /// here as a null reference or cast failure.
        /// </summary>
        private static T Field<T>(object form, string name)
            => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Selects element 80, the import instance the other tests cast to ImportInstance, so a
        /// form's pick handler finds the drawing already selected.
        /// </summary>
        private static void PickDrawing(UIApplication uiapp)
            => uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });

        [Fact]
        public void LinkDialogOffersThePlanViewsTheCommandLinksInto()
        {
            var (doc, uiapp) = Open();
            // As CommandLinkDwg opens it to add a link.
            var planViews = new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<View>().ToList();
            using (var form = new FormModifyLinkDwg { PlanViewList = planViews, IsAdd = true })
            {
                // The load handler fills the floor combo from PlanViewList; before any selection
                // PlanViewName stays empty.
                Invoke(form, "ModifyLevel_Load", null, null);
                var floors = Field<System.Windows.Forms.ComboBox>(form, "comboBox_PlanView");
                Assert.Equal(new[] { "Level 1", "Level 2" }, floors.Items.Cast<string>());
                Assert.Equal("", form.PlanViewName);
                // Choosing index 1 ("Level 2") must make PlanViewName name the plan view whose id
                // is 301.
                floors.SelectedIndex = 1;
                Assert.Equal(301, planViews.Single(v => v.Name == form.PlanViewName).Id.IntegerValue);
            }
        }

        [Fact]
        public void FoundationDialogPlacesTheChosenFamilyAtEachBlockOfThePickedLayerOnTheChosenLevel()
        {
            var (doc, uiapp) = Open();
            // The second argument is passed as -3.
            using (var form = new FormFoundation(uiapp, -3))
            {
                // CommandZH closes an open window by this name before it opens a new one.
                Assert.Equal("独立基础配筋一次结果", form.Name);
                // Selection is set again before each pick because each button reads the current
                // selection: the first stores the drawing's id in the layer box's Tag, the second
                // fills the block layer text with ZH.
                PickDrawing(uiapp);
                Invoke(form, "button_SelCTLayer_Click", null, null);
                PickDrawing(uiapp);
                Invoke(form, "button_SelCTBoxLayer_Click", null, null);
                Assert.Equal("80", Field<System.Windows.Forms.TextBox>(form, "textBox_Layer").Tag);
                Assert.Equal("ZH", Field<System.Windows.Forms.TextBox>(form, "textBox_BoxLayer").Text);

                var rows = new List<string>();
                // The callback gets the FormFoundationCreate, reads its grid, picks level index 1
                // and family index 0, and confirms.
                DuctAndFoundationCreateDialogTests.CloseWhenShown<FormFoundationCreate>(f =>
                {
                    var grid = f.TableControl.Grid;
                    // Row 0 is skipped as the header, and rows whose first cell is null are
                    // ignored.
                    for (int r = 1; r < grid.RowsCount; r++)
                        if (grid[r, 0] != null)
                            rows.Add(grid[r, 0].Value + " " + grid[r, 1].Value + "," + grid[r, 2].Value);
                    Field<System.Windows.Forms.ComboBox>(f, "comboBox_Level").SelectedIndex = 1;
                    Field<System.Windows.Forms.ComboBox>(f, "comboBox_Family").SelectedIndex = 0;
                    Invoke(f, "button_OK_Click", null, null);
                });
                // Confirming this form is what brings up FormFoundationCreate, so the callback
                // must be set up first.
                Invoke(form, "button_OK_Click", null, null);
                // Block points (2,3), (8,3), (8,9) of layer ZH; the drawing lies at x = 10 ft.
                Assert.Equal(new[] { "J-1 3658,914", "J-1 5486,914", "J-1 5486,2743" }, rows);
            }
            var placed = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(3, placed.Count);
            Assert.All(placed, p => Assert.Equal(2, p.LevelId.IntegerValue));
            Assert.All(placed, p => Assert.Equal("独立基础 1200x1000", p.Name));
            // The third block (8,9) lands at x = 10 + 8 = 18 ft; the z of 12 matches the beam
            // test's height on the same level id 2.
            Assert.True(((LocationPoint)placed[2].Location).Point.IsAlmostEqualTo(new XYZ(18, 9, 12)));
        }

        [Fact]
        public void BeamDialogPutsTheBeamsOnTheChosenLevel()
        {
            var (doc, uiapp) = Open();
            using (var frm = new frmBeam())
            {
                frm.UpApplication = uiapp.Application;
                // GenModel reads the BEAM layer of drawing 80, uses family symbol 20 and level 2,
                // and returns 1 for the single beam checked below.
                Assert.Equal(1, frm.GenModel((ImportInstance)doc.GetElement(new ElementId(80)), "BEAM", (FamilySymbol)doc.GetElement(new ElementId(20)), (Level)doc.GetElement(new ElementId(2)), 0));
            }
            var beam = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            var curve = ((LocationCurve)beam.Location).Curve;
            // The beam's ends at z = 12 put it on level id 2, the same height the foundation test
            // expects.
            Assert.True(curve.GetEndPoint(0).IsAlmostEqualTo(new XYZ(10, 10, 12)));
            Assert.True(curve.GetEndPoint(1).IsAlmostEqualTo(new XYZ(50, 10, 12)));
        }

        [Fact]
        public void StructureDialogMakesBearingWallsWhereTheArchitectureDialogMakesPlainOnes()
        {
            var (doc, uiapp) = Open();
            var dwg = (ImportInstance)doc.GetElement(new ElementId(80));
            var level = (Level)doc.GetElement(new ElementId(1));
            using (var stru = new FormStru(uiapp))
                stru.GenModel(dwg, "WALL", doc.GetElement(new ElementId(10)), level, 10);
            using (var arch = new FormArch(uiapp))
                arch.GenModel(dwg, "WALL", doc.GetElement(new ElementId(10)), level, 10);
            var walls = new FilteredElementCollector(doc).OfClass(typeof(Wall)).Cast<Wall>().ToList();
            // The expected order depends on creation order: the structure form's wall is bearing,
            // the architecture form's is not.
            Assert.Equal(new[] { StructuralWallUsage.Bearing, StructuralWallUsage.NonBearing }, walls.Select(w => w.StructuralUsage).ToArray());
        }
    }
}
