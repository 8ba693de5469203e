/*
 * Holds a level and the next level with their elevations, bottom and top offsets, and an element
 * id list, and every property starts at its default value.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SplitAndExport
{
    class SplitLevelInfo
    {
        public SplitLevelInfo()
        {
        }

        public Double ThisElevation { get; set; }

        public Element ThisLevel { get; set; }

        public Double NextElevation { get; set; }

        public Element NextLevel { get; set; }

        public List<ElementId> WallFamilyinsList { get; set; }

        public Double BottomOffset { get; set; }

        public Double TopOffset { get; set; }
    }
}
