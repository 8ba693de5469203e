/*
 * Tests for the shared core of the CalreRen assembly: the base form's saved control values,
 * per-session control memory, the settings lookup, the command base's availability check, cost
 * parameters, CAD pick filters, the layer list, the external event, grid lookup, input controls
 * and screen-to-model mapping. Model and UIModel open a fresh document from model.json on every
 * call, so tests do not share a document. Several tests change static state (the settings
 * dictionaries, ExternalEvent.Host, UIView.WindowPlace, the saved form memory file); each one
 * either sets that state itself or restores it in a finally block. Some members are reached
 * through reflection by type and method name, so renaming them breaks those tests at run time
 * rather than at compile time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen;
using CalreRen.GEO;
using CalreRen.UI;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Document = Autodesk.Revit.DB.Document;

namespace NorviRen.Tests
{
    /// <summary>001_CalreRen's core (base form, settings, memory, command base, cost parameters, checks) and UI (layers, CAD filters, external event, controls).</summary>
    public class CalreRenCoreTests
    {
        private static string Data(string name) => Path.Combine(Path.GetDirectoryName(typeof(CalreRenCoreTests).Assembly.Location), "data", "CalreRenCore", name);

        private static Document Model() => new Application().OpenDocumentFile(Data("model.json"));

        /// <summary>
        /// The UIApplication is built over the same Application that opened the document, and the
        /// document is set as its active UI document.
        /// </summary>
        private static UIDocument UIModel()
        {
            var app = new Application();
            var doc = app.OpenDocumentFile(Data("model.json"));
            return new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) }.ActiveUIDocument;
        }

        // The base form: control values kept between openings

        public class MemoryForm : BRIRODORBaseForm
        {
            public readonly TextBox Box = new TextBox { Name = "textBoxWidth" };
            public readonly CheckBox Check = new CheckBox { Name = "checkBoxAll" };

            public MemoryForm(bool save)
            {
                Name = "MemoryForm";
                Controls.Add(Box);
                Controls.Add(Check);
                // Decides whether this form both saves its values on closing and restores them on
                // showing.
                SaveControlsValue = save;
            }
        }

        [Fact]
        public void BaseFormRestoresTheValuesItSavedOnClosing()
        {
            // Removes the memory file beside the assembly, so values from earlier runs cannot
            // reach this test.
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(BRIRODORBaseForm).Assembly.Location), "FormMemory.ini"));
            var first = new MemoryForm(true);
            first.Show();
            first.Box.Text = "240";
            first.Check.Checked = true;
            // Closing is the point where the values are written.
            first.Close();

            var second = new MemoryForm(true);
            second.Show();
            // A new instance with the same form name restores "240" and the ticked box when it is
            // shown.
            Assert.Equal("240", second.Box.Text);
            Assert.True(second.Check.Checked);
            second.Close();

            var unsaved = new MemoryForm(false);
            unsaved.Show();
            // Even though the file now holds "240", a form with saving off restores nothing, so
            // its box stays empty.
            Assert.Equal("", unsaved.Box.Text);
            unsaved.Close();
        }

        [Fact]
        public void FocusSwitchIsStartedOnceAndFormsWithoutBoxesHideThem()
        {
            var form = new MemoryForm(false) { ControlBox = false, MinimizeBox = true, MaximizeBox = true, FormBorderStyle = FormBorderStyle.FixedSingle };
            // Calling StartFocusAutoSwitchMode a second time keeps the first switch object rather
            // than making a new one.
            form.StartFocusAutoSwitchMode();
            var first = form.switchFocus;
            form.StartFocusAutoSwitchMode();
            Assert.Same(first, form.switchFocus);
            Assert.True(first.Enabled);
            first.Enabled = false;
            Assert.False(first.Enabled);

            form.Show();
            // Showing the form clears MaximizeBox but leaves MinimizeBox set.
            Assert.False(form.MaximizeBox);
            Assert.True(form.MinimizeBox);
            form.Close();
        }

        // Control memory within a session

        [Fact]
        public void ControlMemoryWritesAndReadsBackPerFormAndControl()
        {
            var form = new Form { Name = "CacheForm" };
            var combo = new System.Windows.Forms.ComboBox { Name = "comboLevel" };
            combo.Items.AddRange(new object[] { "L1", "L2", "L3" });
            var box = new TextBox { Name = "textHeight", Text = "3000" };
            form.Controls.Add(combo);
            form.Controls.Add(box);
            combo.SelectedIndex = 2;
            // WriteData stores the combo's index (2) and the box's text ("3000"), and ReadData
            // restores them after both are reset.
            combo.WriteData();
            box.WriteData();

            combo.SelectedIndex = 0;
            box.Text = "";
            combo.ReadData();
            box.ReadData();
            Assert.Equal(2, combo.SelectedIndex);
            Assert.Equal("3000", box.Text);

            var other = new Form { Name = "OtherForm" };
            var otherBox = new TextBox { Name = "textHeight", Text = "x" };
            other.Controls.Add(otherBox);
            // A form with a different name has no stored value for the same control name, so
            // ReadData clears "x" to an empty string.
            otherBox.ReadData();
            Assert.Equal("", otherBox.Text);
        }

        // Settings store: shared values come before the ini files

        private static string ReadSetting(string section, string key)
        {
            // OTSetting is looked up by name and its static Read(string, string, string, int) is
            // called with "" and 100 as the last two arguments.
            var ot = typeof(BRIRODORBaseForm).Assembly.GetType("CalreRen.OTSetting");
            var read = ot.GetMethod("Read", new[] { typeof(string), typeof(string), typeof(string), typeof(int) });
            return (string)read.Invoke(null, new object[] { section, key, "", 100 });
        }

        [Fact]
        public void SettingsAreReadFromSharedValuesBeforeComparedOnes()
        {
            // The key is the section and the key joined by an underscore: "FormPipe" and "txtA"
            // give "FormPipe_txtA". txtA is in both dictionaries and the shared value wins; txtB
            // is only in the compared one.
            SharedParameterHeader.SheredParameters["FormPipe_txtA"] = "shared";
            SharedParameterHeader.CompareParameters["FormPipe_txtA"] = "compared";
            SharedParameterHeader.CompareParameters["FormPipe_txtB"] = "compared";
            try
            {
                Assert.Equal("shared", ReadSetting("FormPipe", "txtA"));
                Assert.Equal("compared", ReadSetting("FormPipe", "txtB"));
            }
            finally
            {
                // The dictionaries are static, so the entries are removed even when an assert
                // fails, to keep them out of other tests.
                SharedParameterHeader.SheredParameters.Remove("FormPipe_txtA");
                SharedParameterHeader.CompareParameters.Remove("FormPipe_txtA");
                SharedParameterHeader.CompareParameters.Remove("FormPipe_txtB");
            }
        }

        // Command base: available only with an open document

        private class Probe : RevitCommandBase
        {
            public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements) => Result.Succeeded;
        }

        [Fact]
        public void CommandIsAvailableOnlyWhileADocumentIsOpen()
        {
            var uidoc = UIModel();
            var probe = new Probe();
            Assert.True(probe.IsCommandAvailable(uidoc.Application, new CategorySet()));
            // A fresh UIApplication has no active UI document, so the command is reported
            // unavailable.
            Assert.False(probe.IsCommandAvailable(new UIApplication(new Application()), new CategorySet()));
        }

        // Bill-of-quantities shared parameters

        [Fact]
        public void CostParametersAreBoundToTheCategoriesAndCarryTheCode()
        {
            var doc = Model();
            // With no shared parameter file set on the application, creating the parameters fails
            // and returns false.
            Assert.False(BRIRODORCostHelper.CreateSharedParamters(doc, new List<Category> { Category.GetCategory(doc, BuiltInCategory.OST_Walls) }));

            var file = Path.GetTempFileName();
            doc.Application.SharedParametersFilename = file;
            Assert.True(BRIRODORCostHelper.CreateSharedParamters(doc, new List<Category> { Category.GetCategory(doc, BuiltInCategory.OST_Walls) }));
            // Element 200 has no code until one is set. Element 210 is not given one, so it still
            // reads null.
            var wall = doc.GetElement(new ElementId(200));
            Assert.Null(wall.GetGouJianQingDanCode());
            wall.SetGouJianQingDanCode("010401001");
            Assert.Equal("010401001", wall.GetGouJianQingDanCode());
            Assert.Null(doc.GetElement(new ElementId(210)).GetGouJianQingDanCode());
            Assert.Equal(4, doc.ParameterBindings.Size);
            // The temporary shared parameter file is removed once the test is done.
            File.Delete(file);
        }

        // CAD selection filters and the layer list

        [Fact]
        public void CadFilterPicksOnlyImportsOfACadLinkType()
        {
            var uidoc = UIModel();
            // The preset selection stands in for the user's picks, and only element 401 passes
            // AllFilter.
            uidoc.Selection.SetElementIds(new List<ElementId> { new ElementId(200), new ElementId(401), new ElementId(402) });
            var picked = uidoc.Selection.PickObjects(ObjectType.Element, SFilter.AllFilter(), "");
            Assert.Equal(new[] { 401 }, picked.Select(r => r.ElementId.IntegerValue));
        }

        [Fact]
        public void TextFilterTakesSurfacesAndHatchFilterTakesLinesOfTheImport()
        {
            var doc = Model();
            var import = doc.GetElement(new ElementId(401));
            // References to sub-parts of import 401 are built from its UniqueId with a
            // ":0:SURFACE" or ":0:LINEAR" suffix.
            var surface = Reference.ParseFromStableRepresentation(doc, import.UniqueId + ":0:SURFACE");
            var linear = Reference.ParseFromStableRepresentation(doc, import.UniqueId + ":0:LINEAR");
            var text = SFilter.TextFilter();
            var hatch = SFilter.HatchFilter();
            Assert.True(text.AllowElement(import));
            Assert.True(hatch.AllowElement(import));
            Assert.True(text.AllowReference(surface, XYZ.Zero));
            Assert.False(text.AllowReference(linear, XYZ.Zero));
            Assert.True(hatch.AllowReference(linear, XYZ.Zero));
            var curve = SFilter.CurveFilter();
            // AllowElement is called before AllowReference, in the order a pick would call them.
            curve.AllowElement(import);
            Assert.False(curve.AllowReference(surface, XYZ.Zero));
        }

        [Fact]
        public void LayerListIsKeptAsSemicolonJoinedNames()
        {
            var layers = new LayerSelect();
            // Each name is trimmed, empty entries are dropped, and every kept name is written with
            // a trailing semicolon: " A-WALL ;A-DOOR;;" gives "A-WALL;A-DOOR;".
            layers.SetAllLayer(" A-WALL ;A-DOOR;;");
            Assert.Equal("A-WALL;A-DOOR;", layers.GetAllLayer());
            layers.SetAllLayer("A-WALL");
            // A single name with no semicolon yields an empty list.
            Assert.Empty(layers.GetAllLayerList());
            layers.SetAllLayerByList(new[] { "0", " ", "DIM" });
            // Blank entries in the list are dropped, so " " is skipped.
            Assert.Equal(new[] { "0", "DIM" }, layers.GetAllLayerList());
        }

        [Fact]
        public void ClearingTheLayersRefusesToReadTheHiddenSwitch()
        {
            Assert.Throws<NotSupportedException>(() => new LayerSelect().ListBoxClearAll());
        }

        // External event and grids

        [Fact]
        public void ExternalEventRunsTheLastRaisedActionWithTheApplication()
        {
            var uidoc = UIModel();
            // Host is static and is the application handed to the raised action.
            ExternalEvent.Host = uidoc.Application;
            UIApplication seen = null;
            new ExternalEventA().Raise(app => seen = app);
            Assert.Same(uidoc.Application, seen);
        }

        [Fact]
        public void GridIsFoundByItsTextWhateverTheCase()
        {
            var doc = Model();
            // The lookup of "a1" finds grid 210, and the test name says the match ignores letter
            // case. A miss returns false and sets the out value to null.
            Assert.True(GridUtils.HasThisGrid(doc, "a1", out var grid));
            Assert.Equal(210, grid.Id.IntegerValue);
            Assert.False(GridUtils.HasThisGrid(doc, "C", out grid));
            Assert.Null(grid);
        }

        // Input controls

        private class DoubleBox : TextBoxDoubleBrirodor
        {
            /// <summary>
            /// Sends the character through OnKeyPress and returns true when the box did not mark it
            /// handled, meaning the character is let through.
            /// </summary>
            public bool Type(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return !e.Handled; }
        }

        [Fact]
        public void NumberBoxLetsThroughDigitsOnePointAndALeadingMinus()
        {
            var box = new DoubleBox();
            Assert.True(box.Type('7'));
            Assert.False(box.Type('x'));
            Assert.True(box.Type('-'));
            box.Text = "1.5";
            // The text already holds a point, so a second point is refused.
            Assert.False(box.Type('.'));
            box.Text = "";
            box.IsInt = true;
            // With IsInt set, a point is refused even in an empty box.
            Assert.False(box.Type('.'));
        }

        [Fact]
        public void SearchComboSelectsByAttributeAndByTypedText()
        {
            var combo = new SearchComboBox();
            // The selector maps each level value to what is matched, and "3000" matches index 1.
            // "9000" matches nothing, so the index stays at 1.
            combo.BindItemList(new List<double> { 0, 3000, 6000 }, level => level);
            combo.Attributes["selection"] = "3000";
            combo.SetIndexFromAttribute(combo.Attributes["selection"]);
            Assert.Equal(1, combo.SelectedIndex);
            combo.SetIndexFromAttribute("9000");
            Assert.Equal(1, combo.SelectedIndex);
        }

        // Checks and helpers of the core

        [Fact]
        public void TrialDateIsInvalidFromTheSecondMonthOf2019()
        {
            Assert.True(TimeTool.isInvalidDate(new DateTime(2019, 3, 1)));
            Assert.False(TimeTool.isInvalidDate(new DateTime(2019, 1, 20)));
            Assert.False(TimeTool.isInvalidDate(new DateTime(2018, 12, 31)));
        }

        [Fact]
        public void EncryptedTextValidatesAgainstItsPlainTextIgnoringCase()
        {
            var security = new Security();
            // ValidateString compares the hidden text with a plain text without regard to case:
            // "ABC123" matches, and "abc124" differs in one character and fails.
            var hidden = security.Encrypt("abc123");
            Assert.True(security.ValidateString(hidden, "ABC123"));
            Assert.False(security.ValidateString(hidden, "abc124"));
        }

        [Fact]
        public void GeometryChecksTellUpwardAndLevelDirections()
        {
            Assert.True(GeoHelper.PointsUpwards(new XYZ(0, 0.5, 1)));
            Assert.False(GeoHelper.PointsUpwards(new XYZ(1, 0, 0.1)));
            // A null input gives back null.
            var loops = GeoHelper.GetMostOutSideBoundary(null);
            Assert.Null(loops);
        }

        // Screen and model points

        [Fact]
        public void ScreenPointMapsIntoTheActiveViewsShownRegion()
        {
            var uidoc = UIModel();
            var rubber = typeof(BRIRODORBaseForm).Assembly.GetType("CalreRen.RubberTool");
            var args = new object[] { uidoc, null };
            // FindActiveUIView writes its view into the out parameter, which reflection returns in
            // args[1].
            Assert.True((bool)rubber.GetMethod("FindActiveUIView").Invoke(null, args));
            var view = (UIView)args[1];
            var toModel = rubber.GetMethod("ConvertScreenPt2RevitPt");
            // The window is 1280 by 800, so its centre (640, 400) maps to the model origin. The
            // top-left corner maps to (-50, 31.25): 50/640 and 31.25/400 both give 0.078125 model
            // units per pixel, and screen Y points down while model Y points up.
            var centre = (XYZ)toModel.Invoke(null, new object[] { uidoc.Document, view, new System.Drawing.Point(640, 400) });
            Assert.True(centre.IsAlmostEqualTo(XYZ.Zero));
            var corner = (XYZ)toModel.Invoke(null, new object[] { uidoc.Document, view, new System.Drawing.Point(0, 0) });
            Assert.True(corner.IsAlmostEqualTo(new XYZ(-50, 31.25, 0)));
        }

        [Fact]
        public void ScreenPointMapsIntoAViewWindowAwayFromTheScreensCorner()
        {
            var uidoc = UIModel();
            var toModel = typeof(BRIRODORBaseForm).Assembly.GetType("CalreRen.RubberTool").GetMethod("ConvertScreenPt2RevitPt");
            var view = uidoc.GetOpenUIViews()[0];
            // With the view window moved to start at (300, 100), the same mapping holds once that
            // offset is taken off: (940, 500) is the centre and (300, 100) is the corner.
            UIView.WindowPlace = new Autodesk.Revit.DB.Rectangle(300, 100, 1580, 900);
            try
            {
                var centre = (XYZ)toModel.Invoke(null, new object[] { uidoc.Document, view, new System.Drawing.Point(940, 500) });
                Assert.True(centre.IsAlmostEqualTo(XYZ.Zero), centre.ToString());
                var corner = (XYZ)toModel.Invoke(null, new object[] { uidoc.Document, view, new System.Drawing.Point(300, 100) });
                Assert.True(corner.IsAlmostEqualTo(new XYZ(-50, 31.25, 0)), corner.ToString());
            }
            finally
            {
                // WindowPlace is static, so it is put back to the 1280 by 800 window at the origin
                // that the other test relies on.
                UIView.WindowPlace = new Autodesk.Revit.DB.Rectangle(0, 0, 1280, 800);
            }
        }

        [Fact]
        public void FaceReferenceIsRebuiltFromItsStableForm()
        {
            var doc = Model();
            var column = (FamilyInstance)doc.GetElement(new ElementId(500));
            // Takes the first planar face of column 500's solid geometry.
            var face = column.get_Geometry(new Options()).OfType<Solid>().SelectMany(x => x.Faces.Cast<Face>()).OfType<PlanarFace>().First();
            var reference = face.GetRef(column, doc);
            Assert.Equal(500, reference.ElementId.IntegerValue);
            Assert.Equal(ElementReferenceType.REFERENCE_TYPE_SURFACE, reference.ElementReferenceType);
        }

        [Fact]
        public void RoundGroupBoxDrawsItsBorderInTheBorderColour()
        {
            var box = new GroupBoxRound { Size = new System.Drawing.Size(120, 80), BorderColor = System.Drawing.Color.Red, BorderThickness = 3F, BackgroundColor = System.Drawing.Color.White, RoundCorners = GroupBoxRound.RoundingFlags.None };
            using (var bmp = new System.Drawing.Bitmap(120, 80))
            {
                box.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, 120, 80));
                // Reads a pixel near the bottom edge, inset by the box's shadow size, where the
                // red border should be drawn. The centre of the box should be the white
                // background.
                var edge = bmp.GetPixel(60, 79 - box.ShadowSize - 1);
                var inside = bmp.GetPixel(60, 40);
                Assert.True(edge.R > 200 && edge.G < 80, edge.ToString());
                Assert.Equal(System.Drawing.Color.White.ToArgb(), inside.ToArgb());
            }
        }

        [Fact]
        public void MessageTipTellsWhetherOkWasPressed()
        {
            var tip = new FormResultTip { Messages = "请至少选中一个标高", isShowCancel = true };
            tip.Show();
            // With isShowCancel set, two buttons are visible, and clicking the accept button sets
            // isOK and hides the tip.
            Assert.Equal(2, tip.Controls.OfType<Button>().Count(b => b.Visible));
            ((Button)tip.AcceptButton).PerformClick();
            Assert.True(tip.isOK);
            Assert.False(tip.Visible);

            var refused = new FormResultTip { Messages = "只能选择标高" };
            refused.Show();
            // Without cancel, one button is visible, and closing without pressing it leaves isOK
            // false.
            Assert.Single(refused.Controls.OfType<Button>(), b => b.Visible);
            refused.Close();
            Assert.False(refused.isOK);
        }

        [Fact]
        public void NumberBoxGivesBackPastedTextThatIsNoNumber()
        {
            var box = new DoubleBox();
            // A lone minus is kept as the box's text after pasting.
            box.Paste("-");
            Assert.Equal("-", box.Text);
        }
    }
}
