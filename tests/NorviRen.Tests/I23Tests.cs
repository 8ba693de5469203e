using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class I23Tests
    {
        private static UIApplication Open(string name, out Document doc)
        {
            var app = new RevitApp();
            doc = app.OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return uiapp;
        }

        private static Result Run(IExternalCommand command, UIApplication uiapp, params int[] selected)
        {
            uiapp.ActiveUIDocument.Selection.SetElementIds(selected.Select(i => new ElementId(i)).ToList());
            string message = "";
            return command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        private static T Field<T>(object o, string name)
            => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        private static object Call(object o, string name, params object[] args)
            => o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);

        private static Line LineOf(Element e) => (Line)((LocationCurve)e.Location).Curve;

        [Fact]
        public void CopySpotTypeMakesAMissingCopyFromTheBaseTypeOrFromThePickedTypeWhenTheBaseHasNoSuffix()
        {
            var uiapp = Open(Path.Combine("I11", "spot.json"), out var doc);
            using (var t = new Transaction(doc, "no copy"))
            {
                t.Start();
                doc.GetElement(new ElementId(111)).Name = "Other";
                t.Commit();
            }
            Assert.Equal(Result.Succeeded, Run(new AutoSpotDimensionAddin.CmdCopySpotDimensionType(), uiapp, 220));
            var copy = new FilteredElementCollector(doc).OfClass(typeof(SpotDimensionType)).Single(s => s.Name == "三角形(相对)_降板");
            Assert.Equal("_降板", copy.get_Parameter(BuiltInParameter.SPOT_ELEV_IND_ELEVATION).AsString());
            Assert.Equal("", doc.GetElement(new ElementId(110)).get_Parameter(BuiltInParameter.SPOT_ELEV_IND_ELEVATION).AsString());

            uiapp = Open("i23-spot.json", out doc);
            Assert.Equal(Result.Succeeded, Run(new AutoSpotDimensionAddin.CmdCopySpotDimensionType(), uiapp, 220));
            copy = new FilteredElementCollector(doc).OfClass(typeof(SpotDimensionType)).Single(s => s.Name == "三角形(相对)_降板");
            Assert.Equal("EL", copy.get_Parameter(BuiltInParameter.SPOT_ELEV_IND_ELEVATION).AsString());
        }
    }
}
