/*
 * Tests for the Dim DimensionExt helpers, covering collinear merging, node points,
 * invalid-dimension removal and reference filtering. Open loads model.json from the application
 * base directory. The Dimension helper builds a two-reference dimension on the active view inside
 * its own committed transaction. Tests that then change the model open their own transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Dim;
using Xunit;
using RevitApp = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    public class DimensionCleanUpTests
    {
        private static Document Open()
        {
            return new RevitApp().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "DimensionCleanUp", "model.json"));
        }

        /// <summary>
        /// The dimension line runs from x = -5 to 20 at height y. Its commit happens inside the
        /// using block before the dimension is returned.
        /// </summary>
        private static Dimension Dimension(Document doc, int from, int to, double y)
        {
            var refs = new ReferenceArray();
            refs.Append(new Reference(doc.GetElement(new ElementId(from))));
            refs.Append(new Reference(doc.GetElement(new ElementId(to))));
            using (var t = new Transaction(doc, "dim"))
            {
                t.Start();
                var dim = doc.Create.NewDimension(doc.ActiveView, Line.CreateBound(new XYZ(-5, y, 0), new XYZ(20, y, 0)), refs);
                t.Commit();
                return dim;
            }
        }

        // ---- Dim: dimension clean-up and merge (DimensionExt) ----

        [Fact]
        public void MergeCollinearDimsJoinsCollinearDimensionsIntoOneWithAllTheirReferences()
        {
            var doc = Open();
            // The first two lie on y = 30 and share element 32, while the third, at y = 60, is on
            // another line.
            var dims = new List<Dimension> { Dimension(doc, 31, 32, 30), Dimension(doc, 32, 33, 30), Dimension(doc, 31, 32, 60) };
            List<Dimension> merged;
            using (var t = new Transaction(doc, "merge"))
            {
                t.Start();
                // The merge runs inside a transaction because the test treats it as a model
                // change.
                merged = DimensionExt.MergeCollinearDims(dims, new CollinearEqualityComparer());
                t.Commit();
            }
            Assert.Equal(2, merged.Count);
            // Both merged dimensions contribute 2 references each, so the merged dimension holds 2
            // + 2 = 4.
            Assert.Equal(4, merged[0].References.Size);
            Assert.Equal(2, merged[1].References.Size);
            Assert.Same(doc.ActiveView, merged[0].View);
        }

        [Fact]
        public void NodePtsDropsOneOfTwoCoincidentEndNodesAndKeepsTheEnd()
        {
            var doc = Open();
            var refs = new ReferenceArray();
            // Element 32 is referenced twice so that two end nodes coincide.
            foreach (var id in new[] { 31, 32, 32 }) refs.Append(new Reference(doc.GetElement(new ElementId(id))));
            Dimension dim;
            using (var t = new Transaction(doc, "dim"))
            {
                t.Start();
                dim = doc.Create.NewDimension(doc.ActiveView, Line.CreateBound(new XYZ(-5, 30, 0), new XYZ(20, 30, 0)), refs);
                t.Commit();
            }
            // Of the three references only X = 0 and 10 remain, so one of the two nodes at 10 is
            // dropped.
            Assert.Equal(new[] { 0.0, 10.0 }, dim.NodePts().Select(p => p.X));
        }

        [Fact]
        public void RemoveInvalidDropsShortSingleSpansWhoseMarkIsVisibleAndKeepsTheOthers()
        {
            var doc = Open();
            var longDim = Dimension(doc, 31, 32, 30);
            var shortDim = Dimension(doc, 32, 33, 40);
            Assert.True(shortDim.IsDimMarkVisible());
            var dims = new List<Dimension> { longDim, shortDim };
            // RemoveInvalid edits the list in place, leaving only the dimension that survives.
            dims.RemoveInvalid();
            Assert.Equal(new[] { longDim }, dims);
        }

        [Fact]
        public void ADimensionWhoseViewIsGoneHasNoVisibleMarkAndIsNotInvalid()
        {
            var doc = Open();
            var shortDim = Dimension(doc, 32, 33, 40);
            using (var t = new Transaction(doc, "delete view"))
            {
                t.Start();
                // Deleting element 300 leaves the dimension without a view, as the next assertion
                // shows.
                doc.Delete(new ElementId(300));
                t.Commit();
            }
            Assert.Null(shortDim.View);
            Assert.False(shortDim.IsDimMarkVisible());
            Assert.False(shortDim.IsInvalidDim());
        }

        [Fact]
        public void GetRefersExtLeavesOutReferencesOnDetailLinesThatGetReferencesExtKeeps()
        {
            var doc = Open();
            var dim = Dimension(doc, 32, 40, 30);
            // Both references are counted here, including the one on element 40.
            Assert.Equal(2, dim.GetReferencesExt().Size);
            var refs = dim.GetRefersExt();
            Assert.Equal(1, refs.Size);
            // The reference that remains is the one on element 32.
            Assert.Equal(32, refs.get_Item(0).ElementId.IntegerValue);
        }
    }
}
