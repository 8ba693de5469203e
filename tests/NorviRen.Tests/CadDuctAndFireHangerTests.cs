/*
 * Tests the TorroTix MEP forms against Revit models loaded from JSON data files: ducts from line
 * pairs on a CAD layer, equipment and air terminals placed at block points, and fire-pipe hangers
 * split along pipe lines. Each test opens its own document, fills the forms' controls by name,
 * triggers their buttons or handlers, and then reads back the placed ducts or family instances.
 * Placed flattens instances of one symbol into "point@level" text, so each placement check is one
 * string comparison.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using TorroTix;
using Xunit;
using ComboBox = System.Windows.Forms.ComboBox;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    /// <summary>TorroTix MEP behind the licence checks: ducts from CAD, duct equipment and outlets from CAD blocks, fire-pipe hangers.</summary>
    public class CadDuctAndFireHangerTests
    {
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(CadDuctAndFireHangerTests).Assembly.Location), "data", name);

        /// <summary>
        /// Returns the application too, since several forms take it as UpApplication;
        /// ExternalEvent.Host is set so events raised by the forms reach this UIApplication.
        /// </summary>
        private static (RevitApplication app, Document doc, UIApplication uiapp) Open(string name)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile(name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (app, doc, uiapp);
        }

        /// <summary>
        /// Searches the whole control tree; Single throws if the name is missing or appears more
        /// than once, as with textBox_Elevation, which is looked up inside its page's holder panel
        /// instead.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
            => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Invokes a private handler with a null sender and empty event args, as a click would.
        /// </summary>
        private static void Call(FormDuctSystem form, string handler)
            => typeof(FormDuctSystem).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, System.EventArgs.Empty });

        /// <summary>
        /// Output order follows the collector's order, so expected strings list instances in the
        /// order they were created.
        /// </summary>
        private static string Placed(Document doc, int symbolId)
            => string.Join(" ", new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.Symbol.Id.IntegerValue == symbolId).Select(f => ((LocationPoint)f.Location).Point + "@" + f.LevelId.IntegerValue));

        // --- ducts from CAD: FormDuctCreate's choices (its BRIRODOR types named in NorviRen.ini) give FormDuct's duct pairs their type, system, level, offset and height ---

        [Fact]
        public void DuctPairsBecomeDuctsOfTheChosenTypeAtLevelPlusOffsetWithTheChosenHeight()
        {
            var (app, doc, uiapp) = Open("duct-system-plan.json");
            DuctInputParas paras;
            using (var create = new FormDuctCreate { ActiveDoc = doc })
            {
                // The form is shown before its combos and boxes are set; the offset and height are
                // entered in millimetres.
                create.Show();
                Find<ComboBox>(create, "comboBox_Level").SelectedIndex = 1;
                Find<ComboBox>(create, "comboBox_DuctType").SelectedIndex = 1;
                Find<TextBox>(create, "textBox_FgDefaultOffset").Text = "600";
                Find<TextBox>(create, "textBox_FgDefaultHeight").Text = "400";
                Find<Button>(create, "button_GenRevitModel").PerformClick();
                // The parameters gathered by the create form are handed straight to frmDuct's
                // GenModel.
                paras = create.CreateDuctPara;
            }
            using (var frm = new frmDuct())
            {
                frm.UpApplication = app;
                // DUCT names the layer whose line pairs become ducts; two pairs give the two ducts
                // counted below.
                frm.SideLayers.Add("DUCT");
                Assert.Equal(2, frm.GenModel(paras));
            }
            // The drawing stands at x = 100; Level 2 is at 10 ft, and 600 mm above it is 11.9685 ft.
            var ducts = new FilteredElementCollector(doc).OfClass(typeof(Duct)).Cast<Duct>().ToList();
            // Widths 2 and 1.5 are in feet, and z is 10 + 600 / 304.8 = 11.96850394 for both
            // ducts.
            Assert.Equal(new[] { "(100, 1, 11.96850394) (120, 1, 11.96850394) 2", "(130.75, 5, 11.96850394) (130.75, 20, 11.96850394) 1.5" },
                ducts.Select(d => ((LocationCurve)d.Location).Curve.GetEndPoint(0) + " " + ((LocationCurve)d.Location).Curve.GetEndPoint(1) + " " + d.Width).ToArray());
            foreach (var duct in ducts)
            {
                Assert.Equal(22, duct.GetTypeId().IntegerValue);
                Assert.Equal(14, duct.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM).AsElementId().IntegerValue);
                Assert.Equal(2, duct.LevelId.IntegerValue);
                // 400 mm is 400 / 304.8 ≈ 1.3123 ft, compared to six decimal places.
                Assert.Equal(400 / 304.8, duct.Height, 6);
            }
        }

        // --- duct equipment and air terminals: each command's run type opens FormDuctSystem on its page; the page's pick and generate place its family at its blocks ---

        [Fact]
        public void EquipmentAndOutletPagesPlaceTheirFamilyAtTheBlocksOfThePickedLayer()
        {
            var (app, doc, uiapp) = Open("duct-system-plan.json");
            // Run type 0 opens the equipment page and 2 the air-terminal page; each tuple also
            // gives the panel holding that page's elevation box, the point the pick will return,
            // and the box showing the picked block name.
            foreach (var (runType, page, holder, point, blocks) in new[] { (0, "设备", "panel_SheBeiHolder", new XYZ(106, 10, 0), "textBox_SheBeiBlock"), (2, "风口", "panel_FenKouHolder", new XYZ(105.5, 15, 0), "textBox_FenKouBlock") })
            {
                using (var frm = new FormDuctSystem { RunType = runType, UpApplication = app })
                {
                    frm.Show();
                    Assert.Equal(page, Find<TabControl>(frm, "tabControl_Main").SelectedTab.Text);
                    // The drawing is selected and a point queued so the block pick returns that
                    // point, which picks FP-1 for equipment and SL for terminals.
                    uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });
                    Selection.QueuePoint(point);
                    Call(frm, "button_Block_Click");
                    Assert.Equal(runType == 0 ? "FP-1" : "SL", Find<TextBox>(frm, blocks).Text);
                    // 3048 mm is 10 ft, the z in the expected placements.
                    Find<TextBox>(Find<Panel>(frm, holder), "textBox_Elevation").Text = "3048";
                    Call(frm, "button_GenRevitModel_Click");
                    // The progress text reports the count placed, three per page.
                    Assert.Equal("已生成3个" + page, Find<TextBox>(frm, "textBox_ProgressInfo").Text);
                }
            }
            // Only the blocks of the picked layer, at the drawing's point (100, 0, 0), on Level 2.
            Assert.Equal("(106, 10, 10)@2 (112, 10, 10)@2 (118, 10, 10)@2", Placed(doc, 30));
            Assert.Equal("(105, 15, 10)@2 (110, 15, 10)@2 (115, 15, 10)@2", Placed(doc, 31));
        }

        // --- fire-pipe hangers: on the chosen pipe layer, split by the split length, on the plan's level ---

        [Fact]
        public void FireHangersStandOnlyOnThePipeLayerSplitOnThePlansLevel()
        {
            var (app, doc, uiapp) = Open("fire-pipe-plan.json");
            // The hanger family is loaded inside its own transaction before the form runs, and its
            // symbol is later taken as the first FamilySymbol in the document.
            using (var t = new Transaction(doc, "load"))
            {
                t.Start();
                doc.LoadFamily(DataFile("FirePipeHangers/CMJ_Sprinkler.rfa"));
                t.Commit();
            }
            using (var form = new frmPipeFire { UpApplication = app })
            {
                Find<TextBox>(form, "textBox_PipeFireLayer").Text = "PIPE";
                Find<TextBox>(form, "textBox_UpHeadLayer").Text = "HEAD";
                // The split length is 3048 mm, i.e. 10 ft between hangers along each pipe.
                Find<TextBox>(form, "textBox_SplitLength").Text = "3048";
                uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });
                // The verify event is executed directly with the UIApplication and reports two
                // start points found on the pipe layer.
                new VerifyModelLessEvent(form).Execute(uiapp);
                Assert.Equal("已选择2个管驱坐标点", Find<TextBox>(form, "textBox_PipeFireStartPts").Text);
                form.GenPipeFireModel(uiapp);
            }
            var symbol = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).FirstElementId().IntegerValue;
            // Along the pipe from (0,0) to (20,0), hangers stand every 10 ft, plus one at (20,5)
            // on the branch, all at z = 10 on level 2.
            Assert.Equal("(0, 0, 10)@2 (10, 0, 10)@2 (20, 0, 10)@2 (20, 5, 10)@2", Placed(doc, symbol));
        }
    }
}
