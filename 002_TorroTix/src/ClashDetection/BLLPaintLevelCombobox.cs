using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Fills the level combos of the hard clash check.
    /// </summary>
    class BLLPaintLevelCombobox
    {
        public BLLPaintLevelCombobox()
        {
        }

        /// <summary>
        /// Lists the level names of the entry document (DTL.uidoc) from the lowest up and keeps each
        /// level under its name in DTL.mapNametoLevel, where the clash check finds the range.
        /// </summary>
        public void PaintLevelComboBox(ComboBox comboBox)
        {
            List<Level> levels = new FilteredElementCollector(DTL.uidoc.Document).OfClass(typeof(Level)).Cast<Level>()
                .OrderBy(l => l.Elevation).ToList();
            if (DTL.mapNametoLevel == null)
                DTL.mapNametoLevel = new Dictionary<string, Level>();
            comboBox.Items.Clear();
            foreach (Level level in levels)
            {
                DTL.mapNametoLevel[level.Name] = level;
                comboBox.Items.Add(level.Name);
            }
        }
    }
}
