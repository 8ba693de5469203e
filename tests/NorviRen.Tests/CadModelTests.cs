/*
 * Exercises the CAD-to-model commands, licence checks, dialogs, table reading, text modelling and
 * modeless event wrapper against a document loaded from a JSON fixture. Open gives each test a
 * fresh document, application and UI application. It also sets the static ExternalEvent host. The
 * licence tests show each command or check refusing and leaving the element count unchanged. The
 * generation tests give a form the drawing instance 80, a layer, a type and a level, then check
 * what GenModel returns and creates. The TextModel tests set its private fields and call its
 * private methods by reflection, so node-level behaviour can be checked without a full CreateModel
 * run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODOR.BaseImpl;
using BRIRODORConstructionModel.Method.Tools;
using BRIRODORRevit;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class CadModelTests
    {
        /// <summary>
        /// Fixtures are read from data/CadModel beside the test assembly.
        /// </summary>
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(CadModelTests).Assembly.Location), "data", "CadModel", name);

        private static (RevitApplication app, Document doc, UIApplication uiapp) Open()
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile("cad-plan.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            // The static host is replaced by each Open, so it always points at the document of the
            // test that is running.
            ExternalEvent.Host = uiapp;
            return (app, doc, uiapp);
        }

        private static T Get<T>(Document doc, int id) where T : Element => (T)doc.GetElement(new ElementId(id));

        private static List<T> All<T>(Document doc) where T : Element
            => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        /// <summary>
        /// Start casts the location to LocationCurve, so it is only used on line-based elements
        /// such as walls and beams.
        /// </summary>
        private static XYZ Start(Element e) => ((LocationCurve)e.Location).Curve.GetEndPoint(0);

        // --- licence gates: they refuse here, and each command stops at its own refusal ---

        [Fact]
        public void ModalCommandsStopAtTheLicenceCheckAndLinkDwgFails()
        {
            var (_, doc, uiapp) = Open();
            var count = new FilteredElementCollector(doc).ToElementIds().Count;
            foreach (IExternalCommand command in new IExternalCommand[] { new CommandWall(), new CommandBeam(), new CommandColumn(), new CommandWinDor() })
            {
                string message = "";
                Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            }
            string msg = "";
            // The DWG link command is the only one here that reports Failed.
            Assert.Equal(Result.Failed, new CommandLinkDwg().Execute(new ExternalCommandData(uiapp), ref msg, new ElementSet()));
            Assert.Equal(count, new FilteredElementCollector(doc).ToElementIds().Count);
        }

        [Fact]
        public void LicenceEditionAndRegistrationChecksRefuseWithoutASignedFile()
        {
            var (_, doc, uiapp) = Open();
            // The MessageSet gathers refusal text, and the checks below add to it in call order.
            var mset = new MessageSet(doc);
            Assert.False(GlbConstants.dllTool.CheckLicense(doc, "24.0.10.326.86.2205.708", "王建国"));
            Assert.False(DllTool.GetInstance().IsDynamo());
            // The -247 passed here shows up in the first collected message.
            Assert.False(DllTool.GetInstance().IsProfessional(mset, -247));
            Assert.False(License.IsActiveRevit());
            Assert.False(new License(uiapp).Register(mset));
            // Only IsProfessional and Register add messages; the other refusals add nothing.
            Assert.Equal(new[] { "专业版未授权：-247", "本机未注册" }, mset.Messages);
        }

        [Fact]
        public void LevelParameterCopyStopsWithoutTheLicensedHandleData()
        {
            var (_, doc, _) = Open();
            var wall = Get<Wall>(doc, 70);
            // With no handle data, begin stays false and null is returned.
            Assert.Null(BaseMethod.GetHandleData(out bool begin));
            Assert.False(begin);
            new ProjectSharedParaMgr(Get<Level>(doc, 1)).SetGPSSharedParameters(wall);
            // The parameter keeps its empty value, so SetGPSSharedParameters wrote nothing to the
            // wall.
            Assert.Equal("", wall.LookupParameter("Bui_ProjectBlock").AsString());
        }

        // --- behind the check: the dialogs' model generation from the CAD drawing's layers ---

        [Fact]
        public void LinkedDwgHelperReadsTheDrawingLayersAndPlacesTheirCurves()
        {
            var (_, doc, _) = Open();
            var helper = new LinkedDwgHelper(Get<ImportInstance>(doc, 80));
            // The names are expected in exactly this order, and each is a layer used by a test
            // below.
            Assert.Equal(new[] { "AXIS", "BEAM", "COLUMN", "DOOR", "WALL" }, helper.GetLayerNames());
            var walls = helper.GetLayerCurves("WALL");
            Assert.Equal(2, walls.Count);
            Assert.True(walls[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(50, 0, 0)));
        }

        [Fact]
        public void WallDialogBuildsWallsOfTheChosenTypeAlongTheLayer()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new frmWall())
            {
                frm.UpApplication = app;
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "WALL", Get<WallType>(doc, 10), Get<Level>(doc, 1), 10));
            }
            // Wall 70 was already in the fixture, so it is left out to count only the walls
            // GenModel built.
            var walls = All<Wall>(doc).Where(w => w.Id.IntegerValue != 70).ToList();
            Assert.Equal(2, walls.Count);
            // Width 0.5 comes from wall type 10.
            Assert.All(walls, w => Assert.Equal(0.5, w.Width));
            Assert.True(Start(walls[1]).IsAlmostEqualTo(new XYZ(50, 0, 0)));
        }

        [Fact]
        public void BeamDialogBuildsBeamsAlongTheLayer()
        {
            var (app, doc, _) = Open();
            using (var frm = new frmBeam())
            {
                frm.UpApplication = app;
                Assert.Equal(1, frm.GenModel(Get<ImportInstance>(doc, 80), "BEAM", Get<FamilySymbol>(doc, 20), Get<Level>(doc, 1), 10));
            }
            var beam = All<FamilyInstance>(doc).Single();
            // The instance takes its name from family symbol 20.
            Assert.Equal("Beam 300x600", beam.Name);
            Assert.True(Start(beam).IsAlmostEqualTo(new XYZ(10, 10, 0)));
        }

        [Fact]
        public void ColumnDialogPlacesAColumnAtTheCentreOfEachOutline()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new frmColumn())
            {
                frm.UpApplication = app;
                // Each closed outline on COLUMN gives one column; sorting by X below separates the
                // centres at x 11 and x 31.
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "COLUMN", Get<FamilySymbol>(doc, 21), Get<Level>(doc, 1), 10));
            }
            var points = All<FamilyInstance>(doc).Select(c => ((LocationPoint)c.Location).Point).OrderBy(p => p.X).ToList();
            Assert.True(points[0].IsAlmostEqualTo(new XYZ(11, 1, 0)));
            Assert.True(points[1].IsAlmostEqualTo(new XYZ(31, 1, 0)));
        }

        [Fact]
        public void DoorDialogPlacesDoorsOnlyWhereTheLineLiesOnAWall()
        {
            var (app, doc, _) = Open();
            using (var frm = new frmWinDor())
            {
                frm.UpApplication = app;
                // Of the DOOR lines, only the one lying on wall 70 gives a door, so the return is
                // 1.
                Assert.Equal(1, frm.GenModel(Get<ImportInstance>(doc, 80), "DOOR", Get<FamilySymbol>(doc, 22), Get<Level>(doc, 1), 10));
            }
            var door = All<FamilyInstance>(doc).Single();
            // The door is hosted by the existing wall 70, at (16.5, 0, 0) on it.
            Assert.Equal(70, door.Host.Id.IntegerValue);
            Assert.True(((LocationPoint)door.Location).Point.IsAlmostEqualTo(new XYZ(16.5, 0, 0)));
        }

        [Fact]
        public void GridDialogNumbersOneGridPerAxisLine()
        {
            var (app, doc, uiapp) = Open();
            using (var frm = new FormGrid(uiapp))
            {
                // A null type is passed, so the grid dialog needs no type.
                Assert.Equal(2, frm.GenModel(Get<ImportInstance>(doc, 80), "AXIS", null, Get<Level>(doc, 1), 0));
            }
            // Names are sorted before comparing, because the collector's order is not fixed; the
            // two AXIS lines get names 1 and 2.
            Assert.Equal(new[] { "1", "2" }, All<Grid>(doc).Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void TableDialogShowsTheCadTablePickedByBoxWithMergedCellsSplit()
        {
            var (app, doc, uiapp) = Open();
            // The two queued points answer the box pick that GetTableData(view) makes, in the
            // order they will be read.
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(30, 30, 0));
            Autodesk.Revit.UI.Selection.Selection.QueuePoint(new XYZ(12, 1, 0));
            var table = CADTable.GetTableData(doc.ActiveView);
            using (var frm = new FormTable(uiapp, table))
            {
                // Row 0 holds one merged cell split into two columns, so both read the same text;
                // the values are the fixture's own strings.
                Assert.Equal(new[] { "户型", "户型", "A", "90㎡" }, new[] { table.GetCell(0, 0), table.GetCell(0, 1), table.GetCell(1, 0), table.GetCell(1, 1) }.Select(c => c.Text));
                // Row 1 has no merged cells and returns its two cells.
                Assert.Equal(2, table.GetRow(1).Count);
            }
        }

        [Fact]
        public void CadTableReadGivesNothingWithoutATableInTheBoxOrACadInTheView()
        {
            var (_, doc, _) = Open();
            // A box with no table inside gives null, not an empty table.
            Assert.Null(CADTable.GetTableData(new XYZ(100, 100, 0), new XYZ(120, 120, 0), doc.ActiveView));
            using (var t = new Transaction(doc, "delete the drawing"))
            {
                t.Start();
                // Drawing 80 is the only CAD instance, so after deleting it the same box that held
                // the table yields null.
                doc.Delete(new ElementId(80));
                t.Commit();
            }
            Assert.Null(CADTable.GetTableData(new XYZ(12, 1, 0), new XYZ(30, 30, 0), doc.ActiveView));
        }

        [Fact]
        public void CadCellDigitsAreTheFirstRunOfDigits()
        {
            // Only the first run of digits is kept, so the x3 after it is dropped.
            Assert.Equal("150", new CADCell { Text = "DN150x3" }.GetDigits());
            Assert.Equal("", new CADCell { Text = "无" }.GetDigits());
            // A cell with no text set also gives an empty string, not an exception.
            Assert.Equal("", new CADCell().GetDigits());
        }

        [Fact]
        public void TextDialogLabelsEachPipeInTheViewWithItsDiameter()
        {
            var (_, doc, uiapp) = Open();
            using (var frm = new FormText(uiapp))
            {
                // Each pipe in the view gets one note; the fixture has one pipe, so 1 is returned.
                Assert.Equal(1, frm.CreatePipeText(Get<TextNoteType>(doc, 30)));
            }
            var note = All<TextNote>(doc).Single();
            // The note text is DN and the pipe's diameter, 100 here.
            Assert.Equal("DN100", note.Text);
        }

        [Fact]
        public void SharedParametersAreBoundToTheCategoriesWithOrWithoutASharedParameterFileOpen()
        {
            var (app, doc, _) = Open();
            var paras = new Dictionary<string, ParameterType> { { "Bui_ExtProjectBackage", ParameterType.Text } };
            var walls = new List<Category> { Category.GetCategory(doc, BuiltInCategory.OST_Walls) };
            using (var t = new Transaction(doc, "bind"))
            {
                t.Start();
                // An empty shared-parameter file name is set first, so BindingSharedParameters
                // must cope with no file.
                app.SharedParametersFilename = "";
                Assert.True(CommFuncHelper.BindingSharedParameters(t, doc, "TorroTix", paras, walls, BuiltInParameterGroup.PG_DATA));
                app.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "cad-model-shared.txt");
                // The second call runs with an existing but empty file, and binding the same
                // parameter again still returns true.
                File.WriteAllText(app.SharedParametersFilename, "");
                Assert.True(CommFuncHelper.BindingSharedParameters(t, doc, "TorroTix", paras, walls, BuiltInParameterGroup.PG_DATA));
                t.Commit();
            }
            Assert.NotNull(Get<Wall>(doc, 70).LookupParameter("Bui_ExtProjectBackage"));
            // Neither call leaves a sharedparameters.txt in the temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "sharedparameters.txt")));
        }

        [Fact]
        public void TextModelDoesNothingWithoutADrawingAndStopsWithoutItsTableInfoFile()
        {
            var (app, doc, uiapp) = Open();
            // An empty Tag means no drawing path, so CreateModel returns an empty strRet and does
            // nothing.
            new TextModel().CreateModel(uiapp, new System.Windows.Forms.TextBox { Tag = "" }, out string strRet);
            Assert.Equal("", strRet);
            // With a path to a drawing that has no table info file next to it, the run stops with
            // an IOException.
            Assert.ThrowsAny<IOException>(() => new TextModel().CreateModel(uiapp, new System.Windows.Forms.TextBox { Tag = DataFile("plan.dwg") }, out strRet));
        }

        // The drawing is linked 10 ft east, so the node at (5, 5) is the point (15, 5) of the model.
        private static (Document doc, TextModel model) TextNames()
        {
            // The text-names fixture is opened without a UI application, since only the document
            // and drawing helper are needed.
            var doc = new RevitApplication().OpenDocumentFile(DataFile("text-names.json"));
            var model = new TextModel();
            // The private m_doc and m_linkdwgHelper fields are set directly so the private methods
            // can be called without running CreateModel.
            typeof(TextModel).GetField("m_doc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(model, doc);
            typeof(TextModel).GetField("m_linkdwgHelper", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(model, new LinkedDwgHelper(Get<ImportInstance>(doc, 80)));
            return (doc, model);
        }

        /// <summary>
        /// Invoke wraps any exception the method throws in a TargetInvocationException.
        /// </summary>
        private static object Call(TextModel model, string method, params object[] args)
            => typeof(TextModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, args);

        [Fact]
        public void TextModelCopiesTheTemplateOntoTheNodeTurnedInPlan()
        {
            var (doc, model) = TextNames();
            var node = new TextNode { Text = "MQ1", Position = new XYZ(5, 5, 0), Height = 3, Angle = 0.5 };
            using (var t = new Transaction(doc, "text"))
            {
                t.Start();
                // ModelText 51 is the template that is copied.
                Call(model, "CreateModelText", node, Get<ModelText>(doc, 51));
                t.Commit();
            }
            // Templates 50 and 51 have ids below 80, so an id above 80 picks out the new copy.
            var copy = (LocationPoint)All<ModelText>(doc).Single(m => m.Id.IntegerValue > 80).Location;
            // The node's x of 5 plus the 10 ft link shift gives 15; z of 2 is what the copy gets
            // for this node.
            Assert.True(copy.Point.IsAlmostEqualTo(new XYZ(15, 5, 2)));
            // The plan rotation of the copy equals the node's Angle of 0.5.
            Assert.Equal(0.5, copy.Rotation, 6);
        }

        [Fact]
        public void TextModelSizesTheRooms3DNameWithoutATemplate()
        {
            var (doc, model) = TextNames();
            var node = new TextNode { Text = "3DNAME=Lobby", Position = new XYZ(5, 5, 0), Height = 6 };
            var rooms = new FilteredElementCollector(doc).WherePasses(new Autodesk.Revit.DB.Architecture.RoomFilter()).Cast<Autodesk.Revit.DB.Architecture.Room>().ToList();
            using (var t = new Transaction(doc, "names"))
            {
                t.Start();
                // The template argument is null, and the returned empty string is the success
                // result; ModelText 50 is passed in the list that gets sized.
                Assert.Equal("", Call(model, "CreateRoomTag", node, null, false, false, null, rooms, null, new List<ModelText> { Get<ModelText>(doc, 50) }));
                t.Commit();
            }
            // A node height of 6 gives a TextSize4Y3U of 2.0 on ModelText 50.
            Assert.Equal(2.0, Get<ModelText>(doc, 50).LookupParameter("TextSize4Y3U").AsDouble());
        }

        // --- the modeless plumbing ---

        [Fact]
        public void ModelessWrapperRunsQueuedWorkUntilDisposedAndLogsOnlyOnceStarted()
        {
            var (app, doc, uiapp) = Open();
            var wrap = new ModalLessEventWrap();
            var runs = 0;
            // Logging is off until Execute has run once.
            Assert.False(wrap.CanLog());
            wrap.Execute(app);
            Assert.True(wrap.CanLog());
            // Work queued before Dispose runs, so runs becomes 1.
            wrap.ExecuteStandBy(a => runs++);
            wrap.Dispose();
            // After Dispose, queued work is dropped, so runs stays at 1.
            wrap.ExecuteStandBy(a => runs++);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void CadTableSplitFillsTheRowsAMergedCellCoversAndKeepsTheCellBelow()
        {
            // As GetTableData reads a column: a cell spanning two rows puts the next cell at row 2.
            var table = new CADTable { RowCount = 3, ColCount = 1 };
            table.TableCells.Add(new CADCell { RowIndex = 0, ColIndex = 0, RowSpan = 2, ColSpan = 1, Text = "户型" });
            table.TableCells.Add(new CADCell { RowIndex = 2, ColIndex = 0, RowSpan = 1, ColSpan = 1, Text = "A" });
            // SplitMergeCells copies the spanning text into row 1 and leaves the cell already at
            // row 2 where it was.
            table.SplitMergeCells();
            Assert.Equal(new[] { "户型", "户型", "A" }, Enumerable.Range(0, 3).Select(r => table.GetCell(r, 0).Text));
        }
    }
}
