using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class IF1Tests
    {
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(IF1Tests).Assembly.Location), "data", "IF1", name);

        private static (RevitApplication app, Document doc, UIApplication uiapp) Open(string file)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile(file));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (app, doc, uiapp);
        }

        private static List<T> All<T>(Document doc) where T : Element
            => new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        // The wire builder reads its settings table from the fixed C:/ProgramData/BrataVik path.
        private static void TableInfo()
        {
            Directory.CreateDirectory("C:/ProgramData/BrataVik");
            if (!File.Exists("C:/ProgramData/BrataVik/tableInfo.xml"))
            {
                File.WriteAllText("C:/ProgramData/BrataVik/tableInfo.xml", "<Root/>");
            }
        }

        // --- WireModel: one wire per Custom curve of the drawing, through its first, second and last points ---

        [Fact]
        public void WireModelDrawsOneWirePerCustomCurve()
        {
            TableInfo();
            var (app, doc, uiapp) = Open("wire-plan.json");
            var box = new System.Windows.Forms.TextBox
            {
                Tag = DataFile("wire.dwg"),
                Text = "<Root><Custom P=\"0;0;10;0;10;10;20;10;20;20\"/><Custom P=\"0;5;30;5\"/><Custom P=\"7;7\"/></Root>"
            };
            new WireModel().CreateModel(uiapp, box, out string ret);
            Assert.Equal("2/0/1", ret);
            var wires = All<Wire>(doc);
            Assert.Equal(2, wires.Count);
            Assert.Equal("(0, 0, 0) (10, 0, 0) (20, 20, 0)", string.Join(" ", wires[0].Vertices.Select(p => p.ToString())));
            Assert.Equal(2, wires[1].Vertices.Count);
        }

        [Fact]
        public void WireModelDoesNothingWithoutADrawing()
        {
            var (app, doc, uiapp) = Open("wire-plan.json");
            new WireModel().CreateModel(uiapp, new System.Windows.Forms.TextBox { Tag = "" }, out string ret);
            Assert.Equal("", ret);
            Assert.Empty(All<Wire>(doc));
        }
    }
}
