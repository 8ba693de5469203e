using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RenroNor
{
    /// <summary>
    /// The surroundings of the elements whose clear height is computed.
    /// </summary>
    public class ContextInfo
    {
        private readonly Document doc;

        public ContextInfo(Document doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// Clear height (feet) by element id: from the element's underside down to the highest floor top below it
        /// that it lies over, or, with no floor below, down to the highest level at or below its underside.
        /// Elements with neither are left out.
        /// </summary>
        public Dictionary<int, double> ComputeClearHeight(Dictionary<Document, IList<ElementId>> elementIds)
        {
            Dictionary<int, double> result = new Dictionary<int, double>();
            foreach (KeyValuePair<Document, IList<ElementId>> item in elementIds)
            {
                Document d = item.Key;
                List<BoundingBoxXYZ> floors = new FilteredElementCollector(d).OfCategory(BuiltInCategory.OST_Floors).WhereElementIsNotElementType()
                    .Select(f => f.get_BoundingBox(null)).Where(b => b != null).ToList();
                List<double> levels = new FilteredElementCollector(d).OfClass(typeof(Level)).Cast<Level>().Select(l => l.Elevation).ToList();
                foreach (ElementId id in item.Value)
                {
                    BoundingBoxXYZ box = d.GetElement(id)?.get_BoundingBox(null);
                    if (box == null)
                    {
                        continue;
                    }
                    double bottom = box.Min.Z;
                    List<double> below = floors.Where(f => f.Max.Z <= bottom + 1e-6
                        && f.Min.X < box.Max.X && f.Max.X > box.Min.X && f.Min.Y < box.Max.Y && f.Max.Y > box.Min.Y).Select(f => f.Max.Z).ToList();
                    if (below.Count == 0)
                    {
                        below = levels.Where(z => z <= bottom + 1e-6).ToList();
                    }
                    if (below.Count > 0)
                    {
                        result[id.IntegerValue] = bottom - below.Max();
                    }
                }
            }
            return result;
        }
    }
}
