// The clash form and what only it reaches.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ClashDetection;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class ClashDetectionFormTests
    {
        private static UIClashForm Form(out Document doc)
        {
            // Both combo boxes point at one document, so its elements are checked against each
            // other.
            doc = new Application().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ClashDetection", "clash.json"));
            var form = new UIClashForm { doc = doc };
            form.comboBoxCheck.Items.Add(doc);
            form.comboBoxDetect.Items.Add(doc);
            form.comboBoxCheck.SelectedIndex = 0;
            form.comboBoxDetect.SelectedIndex = 0;
            return form;
        }

        /// <summary>
        /// Ticks the type nodes and their direct children only.
        /// </summary>
        private static void TickAll(TreeView tree)
        {
            foreach (TreeNode node in tree.Nodes)
            {
                node.Checked = true;
                foreach (TreeNode child in node.Nodes) child.Checked = true;
            }
        }

        [Fact]
        public void HardCheckPaintsEachMeetingPairOnceIntoTheHardGrid()
        {
            using (var form = Form(out var doc))
            using (var grid = new UIHardGridForm())
            {
                Assert.Equal("Generic - 200mm", form.treeViewCheck.Nodes[0].Nodes[0].Text);
                TickAll(form.treeViewCheck);
                TickAll(form.treeViewDetect);

                form.HardDetect();

                // Column 2 holds the checked id and column 5 the other; each pair appears once,
                // never reversed.
                Assert.Equal(new[] { "200|201", "200|204" }, grid.grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "|" + r.Cells[5].Value));
                Assert.Equal("Level 1", grid.grid.Rows[0].Cells[7].Value);
                // The title carries the row count.
                Assert.Equal("硬碰撞结果 (2)", grid.Text);
            }
        }

        [Fact]
        public void HardCheckWithNothingTickedTakesEveryType()
        {
            using (var form = Form(out _))
            using (var grid = new UIHardGridForm())
            {
                form.HardDetect();
                // With no tick, every type is taken, giving the same two pairs as ticking all.
                Assert.Equal(2, grid.grid.Rows.Count);
            }
        }

        [Fact]
        public void SoftCheckPaintsThePairsWithinTheDistanceWithIt()
        {
            using (var form = Form(out var doc))
            using (var grid = new UISoftGridForm())
            {
                TickAll(form.treeViewCheck);
                TickAll(form.treeViewDetect);
                form.softclashbox.Text = "400";   // mm: 200-203 is 304.8 mm apart, 201-204 714.45 mm

                form.SoftDetect();

                // Column 11 holds the distance in millimetres.
                var rows = grid.grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "|" + r.Cells[5].Value + " " + r.Cells[11].Value).ToList();
                Assert.Equal(new[] { "200|203 304.8" }, rows);   // 200-201 and 200-204 meet: hard, not soft
            }
        }

        [Fact]
        public void SoftDistanceBoxIsHeldAt500Millimetres()
        {
            using (var form = Form(out _))
            {
                form.softclashbox.Text = "800";
                // Any value above 500 is put back to 500.
                Assert.Equal("500", form.softclashbox.Text);
            }
        }

        [Fact]
        public void CommandOpensTheFormWithItsEventsAndTheStartButtonRunsTheCheck()
        {
            var app = new Application();
            var doc = app.OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ClashDetection", "clash.json"));
            var uiapp = new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
            // Raise runs its handler against this UIApplication.
            ExternalEvent.Host = uiapp;
            string message = "";

            Assert.Equal(Result.Succeeded, new ClashDetectionCommand().Execute(new ExternalCommandData(uiapp), ref message, new ElementSet()));

            // Execute shows the form without blocking, so it is found among the open forms.
            var form = System.Windows.Forms.Application.OpenForms.OfType<UIClashForm>().Single();
            try
            {
                Assert.Equal(3, form.comboBoxTop.Items.Count);   // the entry document's levels; no link is loaded, so no document
                form.comboBoxCheck.Items.Add(doc);
                form.comboBoxDetect.Items.Add(doc);
                form.comboBoxCheck.SelectedIndex = 0;
                form.comboBoxDetect.SelectedIndex = 0;
                form.comboBoxBottom.SelectedItem = "Level 3";   // from 6 ft up: 200-201 (0 to 10) still reaches in
                form.hardCrash.Raise();
                var grid = System.Windows.Forms.Application.OpenForms.OfType<UIHardGridForm>().Single();
                Assert.Equal("硬碰撞结果 (2)", grid.Text);
            }
            finally
            {
                // Closed in finally so a leftover form cannot break Single() in a later test.
                form.Close();
            }
        }
    }
}
