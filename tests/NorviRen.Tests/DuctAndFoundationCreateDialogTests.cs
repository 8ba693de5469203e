using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using TorroTix;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    /// <summary>The TorroTix screens that nothing opened: FormDuctCreate from the duct dialog, FormFoundationCreate from the foundation dialog.</summary>
    public class DuctAndFoundationCreateDialogTests
    {
        private static (Document doc, UIApplication uiapp) Open(string name)
        {
            var app = new RevitApplication();
            var doc = app.OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(DuctAndFoundationCreateDialogTests).Assembly.Location), "data", "CreateDialogs", name));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            ExternalEvent.Host = uiapp;
            return (doc, uiapp);
        }

        private static T Get<T>(Document doc, int id) where T : Element => (T)doc.GetElement(new ElementId(id));

        private static void Invoke<T>(T form, string method, params object[] args)
            => typeof(T).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        /// <summary>
        /// Modal dialogs block under Xvfb: a timer on the test's thread records each T that the
        /// modal loop shows, and closes it (Cancel).
        /// </summary>
        internal static List<T> CloseWhenShown<T>(System.Action<T> seen = null) where T : Form
        {
            var shown = new List<T>();
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                foreach (T f in Application.OpenForms.OfType<T>().ToList())
                {
                    shown.Add(f);
                    seen?.Invoke(f);
                    f.Close();
                }
                if (shown.Count > 0)
                {
                    timer.Dispose();
                }
            };
            timer.Start();
            return shown;
        }

        // --- FormDuctCreate: opened by the duct dialog's generate button; its result sets the ducts' level, type and system ---

        [Fact]
        public void DuctGenerateAsksTheDuctCreateDialogFirstAndCancelMakesNoDuct()
        {
            var (doc, uiapp) = Open("mep-plan.json");
            using (var frm = new frmDuct())
            {
                frm.UpApplication = uiapp.Application;
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                frm.SideLayers.Add("DUCT");
                var shown = CloseWhenShown<FormDuctCreate>();
                Invoke<FormDuct>(frm, "button_GenRevitModel_Click", null, null);
                Assert.Single(shown);
            }
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(Duct)));
        }

        [Fact]
        public void DuctsGoOnTheLevelAndTypeThatTheDuctCreateDialogGave()
        {
            var (doc, uiapp) = Open("mep-plan.json");
            var paras = new DuctInputParas(Get<MechanicalSystemType>(doc, 13), Get<DuctType>(doc, 12), Get<Level>(doc, 1), false, true, 0, false, false, 3000, 0);
            using (var frm = new frmDuct())
            {
                frm.UpApplication = uiapp.Application;
                frm.DwgInstance = Get<ImportInstance>(doc, 80);
                frm.SideLayers.Add("DUCT");
                Assert.Equal(1, frm.GenModel(paras));
            }
            var duct = new FilteredElementCollector(doc).OfClass(typeof(Duct)).Cast<Duct>().Single();
            Assert.Equal(1, duct.ReferenceLevel.Id.IntegerValue);
            Assert.Equal(12, duct.GetTypeId().IntegerValue);
            // The active view is on Level 2 (elevation 10); the dialog's Level 1 puts the duct at 0.
            Assert.Equal(0, ((LocationCurve)duct.Location).Curve.GetEndPoint(0).Z, 6);
        }

        // --- FormFoundationCreate: opened by the foundation dialog's generate step, for its document and type ---

        [Fact]
        public void FoundationGenerateStepOpensTheCreateDialogOnTheDocumentsLevels()
        {
            var (doc, uiapp) = Open("foundation.json");
            using (var form = new FormFoundation(uiapp, -3))
            {
                string level = null;
                var shown = CloseWhenShown<FormFoundationCreate>(f => level = f.SelectedLevel.Name);
                Invoke(form, "CreateModel", uiapp);
                Assert.Single(shown);
                Assert.Equal("Level 1", level);
            }
        }
    }
}
