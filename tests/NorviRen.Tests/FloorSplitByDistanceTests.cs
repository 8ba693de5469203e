using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace NorviRen.Tests
{
    /// <summary>Floor split by distance, and by distance and number (the overlap check and soft paint are in BrabetraTests and LinkedModelTests).</summary>
    public class FloorSplitByDistanceTests
    {
        private static Document Open(string file) =>
            new RevitApplication().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", file));

        /// <summary>
        /// The 12 x 8 ft slab's edge at y = 0 runs +X on its top face (edge direction x Z points out of the floor) and -X
        /// on its bottom face: from either, cuts every 3 ft go into the floor, each with a 50 mm strip beyond it, and the
        /// pieces take the slab's type.
        /// </summary>
        [Theory]
        [InlineData(1, false)]
        [InlineData(-1, true)]
        public void SplittingAFloorByDistanceCutsIntoItFromEitherEdgeDirection(int faceZ, bool byNumberToo)
        {
            var doc = Open("slab-and-bay.json");
            var floor = (Floor)doc.GetElement(new ElementId(80));
            var face = floor.get_Geometry(new Options()).OfType<Solid>().First().Faces.Cast<Face>().First(f => f.ComputeNormal(UV.Zero).Z == faceZ);
            var edge = face.EdgeLoops.Cast<EdgeArray>().First().Cast<Edge>().First(e => e.AsCurve().GetEndPoint(0).Y == 0 && e.AsCurve().GetEndPoint(1).Y == 0);

            using (var t = new Transaction(doc, "Clip Floor"))
            {
                t.Start();
                if (byNumberToo)
                    new LorroVel.ClipFloor.ClipFloorByDisAndNum().ClipFloorByDisAndNumFun(new UIDocument(doc), floor, edge, 3, 2);
                else
                    new LorroVel.ClipFloor.ClipFloorByDis().ClipFloorByDisFun(new UIDocument(doc), floor, edge, 3);
                t.Commit();
            }

            var pieces = new FilteredElementCollector(doc).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            Assert.Equal(new[] { 0, 3, 3.164, 6, 6.164, 8 }, pieces.Select(f => f.get_BoundingBox(null)).OrderBy(b => b.Min.Y)
                .SelectMany(b => new[] { b.Min.Y, b.Max.Y }).Select(y => Math.Round(y, 3)));
            Assert.All(pieces, f => Assert.Equal(20, f.GetTypeId().IntegerValue));
        }
    }
}
