using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class I26Tests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static (Document doc, UIApplication uiapp) Open(string name)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(I26Tests).Assembly.Location), "data", name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (doc, uiapp);
        }

        private static T Get<T>(object target, string field) => (T)target.GetType().GetField(field, Any).GetValue(target);

        private static Result Run(IExternalCommand command, UIApplication uiapp)
        {
            string message = "";
            return command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
        }

        // --- MellaLia: room tags from the texts of a drawing layer ---

        [Fact]
        public void RoomTagCommandTagsTheRoomOfTheTextNearestThePickToo()
        {
            var (doc, uiapp) = Open("i26-rooms.json");
            uiapp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(21) });

            Assert.Equal(Result.Succeeded, Run(new MellaLia.CommandRoomTag(), uiapp));

            // "Lobby" is nearest the pick; "Store 2" lies within 150 mm of "Store" and is skipped.
            var tags = new FilteredElementCollector(doc).OfClass(typeof(RoomTag)).Cast<RoomTag>().OrderBy(t => t.Room.Id.IntegerValue).ToList();
            Assert.Equal(new[] { 40, 41, 42 }, tags.Select(t => t.Room.Id.IntegerValue));
            Assert.True(tags[0].TagHeadPosition.IsAlmostEqualTo(new XYZ(1, 1, 0)));
        }

        // --- DeleteSharedParameters: the shared bindings of the model are listed and deleted ---

        [Fact]
        public void DeleteSharedParametersDeletesTheTwoSharedBindingsAndKeepsTheProjectParameter()
        {
            var (doc, uiapp) = Open("i26-parameters.json");
            EventHandler answer = null;
            answer = (s, e) =>
            {
                var form = Application.OpenForms.OfType<DeleteSharedParameters.DeleteSharedParametersForm>().FirstOrDefault();
                if (form == null) return;
                Application.Idle -= answer;
                Get<Button>(form, "selectAllButton").PerformClick();
                Get<Button>(form, "deleteButton").PerformClick();
            };
            Application.Idle += answer;

            Assert.Equal(Result.Succeeded, Run(new DeleteSharedParameters.DeleteSharedParametersCmd(), uiapp));

            var left = doc.ParameterBindings.ForwardIterator();
            Assert.True(left.MoveNext());
            Assert.Equal("项目参数", left.Key.Name);
            Assert.False(left.MoveNext());
        }
    }
}
