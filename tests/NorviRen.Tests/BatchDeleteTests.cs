/*
 * Exercises the batch-delete form that is opened from the view-filter copy form, against a fixture
 * model. OpenBatchDelete builds the shared starting state in a fixed order. It empties the static
 * filter list, opens the fixture and commits the view filters and materials. It then runs the copy
 * command and opens the batch-delete form from the copy form it left open. The tests press the
 * form's private handlers through reflection. radioButton1 chooses between changing only the
 * listed data and also deleting from the model. The tests then inspect the copy form's lists and
 * dictionaries and the document. Every test closes both forms in finally, so the next test's
 * Last() finds only its own form.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BRIRODOR.CalculationClass;
using CopyViewFilterStyle;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using View = Autodesk.Revit.DB.View;

namespace NorviRen.Tests
{
    public class BatchDeleteTests
    {
        /// <summary>
        /// Reads an instance field by name, public or not, and casts it. A misspelled name makes
        /// GetField return null, and the GetValue call then throws.
        /// </summary>
        private static T Field<T>(object o, string name)
            => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Opens the model with filter 20 on Level 1, filter 21 on both views and materials 40, 41, 42
        /// on Level 1 (filter 22 and material 43 on no view), runs the command and opens batch delete from its form.
        /// </summary>
        private static (Document doc, CopyViewFilter copy, BatchDeleteForm form) OpenBatchDelete()
        {
            // The list is static, so it keeps filters from an earlier test unless it is emptied
            // before the command runs.
            ViewFilterSetsData.SetBrirodorFilters = new List<BrirodorFilter>();
            var app = new RevitApplication();
            // The fixture is found next to the test assembly under data/BatchDelete, so the tests
            // do not depend on the working directory.
            var doc = app.OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(BatchDeleteTests).Assembly.Location), "data", "BatchDelete", "batch-delete.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            // This is set before the command runs, so any ExternalEvent raised by the forms has
            // this UI application to run against.
            ExternalEvent.Host = uiapp;
            var level1 = (View)doc.GetElement(new ElementId(300));
            var level2 = (View)doc.GetElement(new ElementId(301));
            // Adding filters and setting materials changes the model. They are committed in one
            // transaction before the command reads the views.
            using (var t = new Transaction(doc, "filters"))
            {
                t.Start();
                level1.AddFilter(new ElementId(20));
                level1.AddFilter(new ElementId(21));
                level2.AddFilter(new ElementId(21));
                level1.SetMaterial(new List<ElementId> { new ElementId(40), new ElementId(41), new ElementId(42) });
                t.Commit();
            }
            string message = "";
            // Execute must succeed and leave a CopyViewFilter open. Last() picks the newest one in
            // case an earlier form is still listed.
            Assert.Equal(Result.Succeeded, new CopyViewFilterStyle.CopyViewFilterStyle().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));
            var copy = Application.OpenForms.OfType<CopyViewFilter>().Last();
            // The document and both forms are returned together, so each test can reach the model
            // and close both forms.
            return (doc, copy, copy.OpenBatchDelete());
        }

        /// <summary>
        /// Calls a private click handler with a null sender and empty arguments, the same as a
        /// button press but without a message loop.
        /// </summary>
        private static void Click(BatchDeleteForm form, string handler)
            => typeof(BatchDeleteForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, System.EventArgs.Empty });

        /// <summary>
        /// Ticks the entry whose text equals item exactly. For a missing entry IndexOf gives -1,
        /// and SetItemChecked then throws.
        /// </summary>
        private static void Check(BatchDeleteForm form, string item)
        {
            var list = Field<CheckedListBox>(form, "checkedListBox1");
            list.SetItemChecked(list.Items.IndexOf(item), true);
        }

        [Fact]
        public void BatchDeleteListsEachViewsFiltersAndMaterialsTaggedAndSortedDescending()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                // Level 1 counts once from the view lists and once as the form's own view; "按类别" is no material.
                var expected = new[] { "楼板过滤器[过滤器/材质]", "楼板过滤器[过滤器]", "楼板过滤器[过滤器]", "楼板过滤器[材质]", "混凝土[材质]", "混凝土[材质]", "墙过滤器[过滤器]", "墙过滤器[过滤器]" };
                // The form sorts its entries in descending order with the current culture's
                // comparer. The expected names are therefore sorted the same way rather than
                // written in display order.
                Assert.Equal(expected.OrderByDescending(x => x, System.StringComparer.CurrentCulture),
                    Field<CheckedListBox>(form, "checkedListBox1").Items.Cast<string>());
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteRemovesTheCheckedFilterFromTheCopyFormAndInProjectModeFromEachViewsInfo()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                // The base form remembers its controls between runs: start from list-only mode with nothing checked.
                Field<RadioButton>(form, "radioButton1").Checked = false;
                // Per the comment above, the form starts from a cleared list, and then a single
                // name is checked.
                Click(form, "button1_Click");
                Check(form, "墙过滤器[过滤器]");
                // With radioButton1 off, the delete is checked only against the copy form's list,
                // its view dictionary and each view's tagged list.
                Click(form, "button2_Click");
                Assert.Equal(new[] { "楼板过滤器" }, copy.listView1.Items.Cast<ListViewItem>().Select(i => i.Text));
                // The first 楼层平面 entry is left with two filter keys once the checked name is gone.
                Assert.Equal(2, copy.Dictionary_ViewType["楼层平面"][0].FilterDic.Count);
                // Each view's list holds the names with their tags, and loses the checked one.
                var lists = copy.data.ViewFilterDic.ToDictionary(p => p.Key.Name, p => p.Value);
                // A name that is both a filter and a material on one view carries the combined tag
                // [过滤器/材质] rather than two entries.
                Assert.Equal(new[] { "楼板过滤器[过滤器/材质]", "混凝土[材质]" }, lists["Level 1"]);
                Assert.Equal(new[] { "楼板过滤器[过滤器]" }, lists["Level 2"]);

                // The entry checked above is still ticked. Pressing delete again in project mode
                // now also removes filter 20 from the model and from the first view's info.
                Field<RadioButton>(form, "radioButton1").Checked = true;
                Click(form, "button2_Click");
                var infos = copy.data.ViewFamilyTypeDic["楼层平面"];
                Assert.Equal(new[] { "楼板过滤器" }, infos[0].FilterDic.Values.Select(f => f.GetFilter.Name));
                // ViewFilterId keeps only the remaining filter 21, in step with FilterDic.
                Assert.Equal(new[] { new ElementId(21) }, infos[0].ViewFilterId);
                Assert.Null(doc.GetElement(new ElementId(20)));
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteFromTheProjectPassesOverAFilterDeletedWhileTheFormIsOpen()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                // Deleting filter 20 outside the form leaves the form's lists naming an element
                // that no longer exists.
                using (var t = new Transaction(doc, "delete"))
                {
                    t.Start();
                    doc.Delete(new ElementId(20));
                    t.Commit();
                }
                Field<RadioButton>(form, "radioButton1").Checked = true;
                Click(form, "button1_Click");
                Check(form, "楼板过滤器[过滤器]");
                Click(form, "button2_Click");
                // The checked filter 21 is deleted even though the form still lists the deleted
                // filter 20.
                Assert.Null(doc.GetElement(new ElementId(21)));
                // The stale id 20 stays in the view info: the delete touches only the checked
                // name.
                Assert.Equal(new[] { new ElementId(20) }, copy.data.ViewFamilyTypeDic["楼层平面"][0].ViewFilterId);
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteOfAMaterialFromTheProjectKeepsTheFilterOfTheSameNameOnEachView()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                Field<RadioButton>(form, "radioButton1").Checked = true;
                Click(form, "button1_Click");
                Check(form, "楼板过滤器[材质]");
                Click(form, "button2_Click");
                // Material 41 shares its name with filter 21. Only the entry tagged [材质] was
                // checked, so only the material goes.
                Assert.Null(doc.GetElement(new ElementId(41)));
                // Level 1 and Level 2 keep 2 and 1 filter entries, so filter 21 survives on both
                // views.
                Assert.Equal(new[] { 2, 1 }, copy.data.ViewFamilyTypeDic["楼层平面"].Select(i => i.FilterDic.Count));
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteClosesOnEscWithoutDeletingTheCheckedNames()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                Field<RadioButton>(form, "radioButton1").Checked = true;
                Check(form, "墙过滤器[过滤器]");
                // Esc on the list as the message loop hands it on: first as a dialog key, then to the list itself.
                var list = Field<CheckedListBox>(form, "checkedListBox1");
                // 0x100 is the Windows WM_KEYDOWN message. It is addressed to the list's own
                // handle, as a real key press would be.
                var esc = Message.Create(list.Handle, 0x100, (System.IntPtr)Keys.Escape, System.IntPtr.Zero);
                // PreProcessMessage returns true when the key is handled as a dialog key. Only
                // otherwise does the protected WndProc, reached through reflection, get the
                // message.
                if (!list.PreProcessMessage(ref esc))
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { esc });
                // Esc closes without acting on the ticked name: filter 20 stays, the copy form
                // still lists both names, and the form is disposed.
                Assert.NotNull(doc.GetElement(new ElementId(20)));
                Assert.Equal(new[] { "墙过滤器", "楼板过滤器" }, copy.listView1.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.True(form.IsDisposed);
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteOfATaggedMaterialDeletesItAndKeepsEachViewsOtherMaterials()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                var level2 = (View)doc.GetElement(new ElementId(301));
                // Level 2's materials are set after the form opened. The delete must read the
                // views' materials at the time it runs.
                level2.SetMaterial(new List<ElementId> { new ElementId(40), new ElementId(43) });
                // DelectFilter is private and takes a single tagged name. It is called directly,
                // so no list entry needs to be checked.
                typeof(BatchDeleteForm).GetMethod("DelectFilter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { "混凝土[材质]" });
                Assert.Null(doc.GetElement(new ElementId(40)));
                // Level 1's remaining materials keep their order: 40, 41, 42 less 40 gives 41, 42.
                Assert.Equal(new[] { 41, 42 }, ((View)doc.GetElement(new ElementId(300))).GetMaterial().Select(i => i.IntegerValue));
                // Level 2 set 40 and 43. Removing 40 leaves 43.
                Assert.Equal(new[] { 43 }, level2.GetMaterial().Select(i => i.IntegerValue));
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeleteDeletesOnlyTheFilterAndMaterialOfTheTaggedName()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                // Filter "墙" and material "混凝土" are parts of the names deleted, and stay.
                var delect = typeof(BatchDeleteForm).GetMethod("DelectFilter", BindingFlags.Instance | BindingFlags.NonPublic);
                delect.Invoke(form, new object[] { "墙过滤器[过滤器]" });
                delect.Invoke(form, new object[] { "混凝土C30[材质]" });
                // Where keeps the order of the candidate array, so the expected 22, 21, 40, 41, 42
                // means exactly 20 and 43 are gone.
                Assert.Equal(new[] { 22, 21, 40, 41, 42 }, new[] { 20, 22, 21, 43, 40, 41, 42 }.Where(i => doc.GetElement(new ElementId(i)) != null));
                // Material 43 was on no view, so Level 1's material list is unchanged.
                Assert.Equal(new[] { 40, 41, 42 }, ((View)doc.GetElement(new ElementId(300))).GetMaterial().Select(i => i.IntegerValue));
            }
            finally { form.Close(); copy.Close(); }
        }

        [Fact]
        public void BatchDeletePreviewShowsTheViewsThatUseTheSelectedName()
        {
            var (doc, copy, form) = OpenBatchDelete();
            try
            {
                var list = Field<CheckedListBox>(form, "checkedListBox1");
                // The preview works on the selected entry, not on checked ones, so selection alone
                // is set.
                list.SelectedIndex = list.Items.IndexOf("楼板过滤器[过滤器]");
                // button4_Click opens a CVFFilterToViewTree window. The test takes the newest one
                // from OpenForms.
                Click(form, "button4_Click");
                var preview = Application.OpenForms.OfType<CVFFilterToViewTree>().Last();
                // The first root node's children are the views using filter 21: both levels.
                Assert.Equal(new[] { "Level 1", "Level 2" }, preview.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The preview is closed here because the finally block closes only the two batch
                // forms.
                preview.Close();
            }
            finally { form.Close(); copy.Close(); }
        }
    }
}
