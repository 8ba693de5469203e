using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using ClashDetection;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace NorviRen.Tests
{
    /// <summary>Issue 8: clash detection's view handlers, change handler, linked zoom, tree memory and filters.</summary>
    public class I8Tests
    {
        private static readonly Assembly AddIn = typeof(RangeFilter).Assembly;

        private static UIApplication Open(params int[] selected)
        {
            var app = new Application();
            var doc = app.OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "I8", "clash.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            uiapp.ActiveUIDocument.Selection.SetElementIds(selected.Select(i => new ElementId(i)).ToList());
            return uiapp;
        }

        private static IExternalEventHandler Handler(string name)
            => (IExternalEventHandler)Activator.CreateInstance(AddIn.GetType("ClashDetection." + name), true);

        private static object Call(string type, string method, params object[] args)
            => AddIn.GetType("ClashDetection." + type).GetMethod(method).Invoke(null, args);

        private static Color Grey(View view, int id) => view.GetElementOverrides(new ElementId(id)).SurfaceForegroundPatternColor;

        [Fact]
        public void HardShowViewGreysTheModelInTheClashViewAndActivatesIt()
        {
            var uiapp = Open(200, 201);
            var doc = uiapp.ActiveUIDocument.Document;

            Handler("BLLHardshowviewhandler").Execute(uiapp);

            var view = (View3D)doc.ActiveView;
            Assert.Equal("Clash上层样例视图", view.Name);
            // First pass: all but the second pick; second pass: what meets the first pick's box, but the first pick.
            foreach (var id in new[] { 200, 201, 202 })
            {
                Assert.Equal(220, Grey(view, id).Red);
                Assert.Equal(70, view.GetElementOverrides(new ElementId(id)).Transparency);
            }
            Assert.Empty(uiapp.ActiveUIDocument.Selection.GetElementIds());
        }

        [Fact]
        public void HardShowViewKeepsTheNewViewWhenTheSecondPickIsCancelled()
        {
            var uiapp = Open(200);
            var doc = uiapp.ActiveUIDocument.Document;

            Assert.Throws<Autodesk.Revit.Exceptions.OperationCanceledException>(() => Handler("BLLHardshowviewhandler").Execute(uiapp));

            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(View3D)), v => v.Name == "Clash上层样例视图");
            Assert.Equal("Level 1", doc.ActiveView.Name);
        }

        [Fact]
        public void SoftPaintColoursOnlyTheNeighboursThatSpanThePickedMidHeight()
        {
            var uiapp = Open(200);
            var view = uiapp.ActiveUIDocument.ActiveView;

            Handler("BLLSoftPaintColorhandler").Execute(uiapp);

            var painted = view.GetElementOverrides(new ElementId(201));
            Assert.Equal(175, painted.SurfaceForegroundPatternColor.Green);
            Assert.Equal(60, painted.SurfaceForegroundPatternId.IntegerValue);
            Assert.False(Grey(view, 204).IsValid);   // meets the box, but starts above mid-height
            Assert.False(Grey(view, 202).IsValid);   // far away
            Assert.False(Grey(view, 200).IsValid);   // the picked element itself
        }

        [Fact]
        public void CreatViewTakesThe3DTypeWithoutTitleBarAndGivesNoViewWithoutItsTemplate()
        {
            var doc = Open().ActiveUIDocument.Document;
            var creatView = Handler("CreatView");
            var type = creatView.GetType();

            var typeId = (ElementId)type.GetMethod("GetViewFamilyType").Invoke(creatView, new object[] { doc.Application, doc, "" });
            Assert.Equal(50, typeId.IntegerValue);

            var view = type.GetMethod("CreateView3d").Invoke(creatView, new object[] { null, doc, typeId });
            Assert.Null(view);
            Assert.Null(Call("BllOpenFamilyinradbyFamilyname", "GetElement2", doc, "HPSkethOptmize", "视图样板"));
        }

        [Fact]
        public void DocumentChangedCollectsTheLastAddedShapeAndDeletesDirectShapes()
        {
            var doc = Open().ActiveUIDocument.Document;
            formCompare.list_2DImport = new List<Element> { doc.GetElement(new ElementId(202)) };
            formCompare.list_ImportShape2D = new List<Element>();
            formCompare.is_ElementAdded = formCompare.doCompare = false;
            var args = (DocumentChangedEventArgs)Activator.CreateInstance(typeof(DocumentChangedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { doc, "import", new List<ElementId> { new ElementId(221), new ElementId(220), new ElementId(200) }, new List<ElementId>(), new List<ElementId>() }, null);

            using (var t = new Transaction(doc, "changed"))
            {
                t.Start();
                CancelDocumentChanged.DocmentChanged(doc.Application, args);
                t.Commit();
            }

            Assert.Empty(formCompare.list_2DImport);
            Assert.IsType<DirectShape>(formCompare.list_ImportShape2D.Single());
            Assert.Null(doc.GetElement(new ElementId(220)));
            Assert.True(formCompare.doCompare);
            Assert.False(formCompare.is_ElementAdded);
        }

        [Fact]
        public void LinkViewsZoomsOnIdlingOnlyBetweenStartAndStop()
        {
            var uiapp = Open();
            var doc = uiapp.ActiveUIDocument.Document;
            var ifViews = AddIn.GetType("ClashDetection.DTL").GetProperty("ifViews");
            ifViews.SetValue(null, false);
            var link = new LinkViews(new List<View> { doc.ActiveView });

            link.Start(uiapp);
            uiapp.RaiseIdling();
            Assert.True((bool)ifViews.GetValue(null));

            link.Stop(uiapp);
            ifViews.SetValue(null, false);
            uiapp.RaiseIdling();
            Assert.False((bool)ifViews.GetValue(null));
        }

        [Fact]
        public void TreeMemoryRestoresTwoLevelsOfCheckedNodes()
        {
            string docname = "I8-" + Guid.NewGuid().ToString("N");
            var tree = new TreeView();
            var root = tree.Nodes.Add("墙 \"A&B\"");
            root.Checked = true;
            root.Nodes.Add("Generic - 200mm").Checked = true;
            root.Nodes.Add("Other");
            tree.Nodes.Add("管道");

            Call("BLLMemoriestreeview", "WriteTreeview", tree, docname);
            var restored = new TreeView();
            restored.Nodes.Add("stale");
            Call("BLLMemoriestreeview", "readtreeview", restored, docname);

            Assert.Equal(new[] { "墙 \"A&B\"", "管道" }, restored.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.True(restored.Nodes[0].Checked);
            Assert.Equal(new[] { true, false }, restored.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Checked));

            var untouched = new TreeView();
            untouched.Nodes.Add("kept");
            Call("BLLMemoriestreeview", "readtreeview", untouched, docname + "-none");
            Assert.Equal("kept", untouched.Nodes[0].Text);
        }

        [Fact]
        public void RangeFilterAdmitsCurveElementsOnlyAndCategoryHelperListsWalls()
        {
            var doc = Open().ActiveUIDocument.Document;
            var filter = new RangeFilter();

            Assert.True(filter.AllowElement(doc.GetElement(new ElementId(210))));
            Assert.False(filter.AllowElement(doc.GetElement(new ElementId(200))));
            var walls = (List<Element>)Call("DTL", "GetThingsOfCategoryNoType", BuiltInCategory.OST_Walls, doc);
            Assert.Equal(new[] { 200, 201, 202, 203, 204 }, walls.Select(w => w.Id.IntegerValue));
        }
    }
}
