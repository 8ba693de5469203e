using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODORRevitDAC;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class FirePipeHangerTests
    {
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(FirePipeHangerTests).Assembly.Location), "data", "FirePipeHangers", name);

        /// <summary>
        /// withSprinkler loads CMJ_Sprinkler.rfa in its own transaction; without it the model has
        /// no sprinkler family.
        /// </summary>
        private static (RevitApplication app, Document doc, UIApplication uiapp) Open(bool withSprinkler)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile("pipefire.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            if (withSprinkler)
            {
                using (var t = new Transaction(doc, "load"))
                {
                    t.Start();
                    doc.LoadFamily(DataFile("CMJ_Sprinkler.rfa"));
                    t.Commit();
                }
            }
            return (app, doc, uiapp);
        }

        private static int Instances(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).GetElementCount();

        [Fact]
        public void CommandStopsAtTheLicenceCheck()
        {
            var (_, doc, uiapp) = Open(false);
            // The command returns Succeeded yet the element count stays the same.
            var count = new FilteredElementCollector(doc).ToElementIds().Count;
            string message = "";
            Assert.Equal(Result.Succeeded, new CommandPipeFireModel().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            Assert.Equal(count, new FilteredElementCollector(doc).ToElementIds().Count);
        }

        [Fact]
        public void PickingTheDrawingReadsItsLayersAndGenerateplacesHangersAtLineEnds()
        {
            var (app, doc, uiapp) = Open(true);
            using (var form = new frmPipeFire { UpApplication = app })
            {
                // The pre-set selection answers the drawing pick.
                uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });
                new VerifyModelLessEvent(form).Execute(uiapp);
                Assert.Equal(80, form.DwgInstance.Id.IntegerValue);
                Assert.Equal(new[] { "HEAD", "PIPE" }, form.HideLayers.OrderBy(l => l).ToArray());

                ((System.Windows.Forms.TextBox)form.Controls.Find("textBox_PipeFireLayer", true).Single()).Text = "PIPE";
                form.GenPipeFireModel(uiapp);
                // Distinct line ends of the pipe layer: (0,0) (10,0) (10,5); none on HEAD's (3,3) (4,3).
                Assert.Equal(3, Instances(doc));
                Assert.Contains(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>(),
                    f => ((LocationPoint)f.Location).Point.IsAlmostEqualTo(new XYZ(10, 5, 0)));
            }
        }

        [Fact]
        public void NoSprinklerFamilyPlacesNothingAndCancelledPickKeepsNoDrawing()
        {
            var (app, doc, uiapp) = Open(false);
            using (var form = new frmPipeFire { UpApplication = app })
            {
                // With nothing selected the pick ends as a cancel, so no drawing is kept.
                new VerifyModelLessEvent(form).Execute(uiapp);
                Assert.Null(form.DwgInstance);

                uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });
                new VerifyModelLessEvent(form).Execute(uiapp);
                // A drawing is now picked, but with no sprinkler family nothing is placed.
                form.GenPipeFireModel(uiapp);
                Assert.Equal(0, Instances(doc));
            }
        }

        [Fact]
        public void ExportWritesTheTableWithTheHangerCount()
        {
            var (app, doc, uiapp) = Open(true);
            using (var form = new frmPipeFire { UpApplication = app })
            {
                uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(80) });
                new VerifyModelLessEvent(form).Execute(uiapp);
                ((System.Windows.Forms.TextBox)form.Controls.Find("textBox_PipeFireLayer", true).Single()).Text = "PIPE";
                form.GenPipeFireModel(uiapp);
            }
            // The form is already disposed, so the export works from the model alone.
            Assert.True(ExportPipeFireTable.ExportExcel(doc));
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(ExportPipeFireTable.FileName(doc))))
            {
                var sheet = package.Workbook.Worksheets[1];
                Assert.Equal("管支吊架数量", sheet.Cells[3, 1].Value);
                // Row 3 holds the count; 3 matches the three hangers placed. Converted because the
                // cell value type is not fixed.
                Assert.Equal(3, System.Convert.ToInt32(sheet.Cells[3, 2].Value));
            }
        }
    }
}
