using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;

namespace NorviRen.Tests
{
    public class I16Tests
    {
        private static string DataFile(string name)
            => Path.Combine(Path.GetDirectoryName(typeof(I16Tests).Assembly.Location), "data", "I16", name);

        private static (Document doc, UIApplication uiapp) Open(string name, int activeView = 0)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(DataFile(name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            if (activeView != 0) uiapp.ActiveUIDocument.ActiveView = (View)doc.GetElement(new ElementId(activeView));
            ExternalEvent.Host = uiapp;
            return (doc, uiapp);
        }

        private static Result Run(IExternalCommand command, UIApplication uiapp, params int[] selection)
        {
            uiapp.ActiveUIDocument.Selection.SetElementIds(selection.Select(i => new ElementId(i)).ToList());
            string message = "";
            return command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        private static string Text(Document doc, int id, string parameter) => doc.GetElement(new ElementId(id)).LookupParameter(parameter).AsString();

        // --- ZaldaRex: CAT sheet view naming ---

        [Fact]
        public void CatNamingWritesThePickedViewportsViewNameFromItsImageView()
        {
            var (doc, uiapp) = Open("cat-sheets.json");

            Assert.Equal(Result.Succeeded, Run(new ZaldaRex.Command(), uiapp, 410));

            Assert.Equal("1#楼梯轴测图", Text(doc, 410, "ViewNameCAT"));
            Assert.Equal("", Text(doc, 430, "ViewNameCAT"));
            Assert.Equal("CAT-01 1#楼梯轴测图", doc.ActiveView.Name);
        }

        [Fact]
        public void CatNamingWithNothingPickedNamesTheMatchingImageViewsAndMarksTheSheet()
        {
            var (doc, uiapp) = Open("cat-sheets.json");

            Assert.Equal(Result.Succeeded, Run(new ZaldaRex.Command(), uiapp));

            Assert.Equal("1#楼梯轴测图", Text(doc, 430, "ViewNameCAT"));
            Assert.Equal("", Text(doc, 431, "ViewNameCAT"));
            Assert.Equal("CAT-01 1#楼梯轴测图（CAT）", doc.ActiveView.Name);
        }

        [Theory]
        [InlineData(401)]
        [InlineData(300)]
        [InlineData(301)]
        public void CatNamingRefusesViewsThatAreNotCatSheets(int view)
        {
            var (doc, uiapp) = Open("cat-sheets.json", view);
            string name = doc.ActiveView.Name;

            Assert.Equal(Result.Cancelled, Run(new ZaldaRex.Command(), uiapp, 410));

            Assert.Equal(name, doc.ActiveView.Name);
            Assert.Equal("", Text(doc, 410, "ViewNameCAT"));
        }
    }
}
