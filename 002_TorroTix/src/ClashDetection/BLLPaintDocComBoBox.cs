using Autodesk.Revit.DB;
using System;

namespace ClashDetection
{
    /// <summary>
    /// Fills the two document combos of the clash form.
    /// </summary>
    class BLLPaintDocComBoBox
    {
        public UIClashForm uiform { get; set; }

        public BLLPaintDocComBoBox(UIClashForm uiform)
        {
            this.uiform = uiform;
        }

        /// <summary>
        /// Adds the document to both combos, shown by its title, with the item height scaled to the
        /// screen (dpiScale: 1 at 96 dpi), and keeps it in DTL.docs.
        /// </summary>
        public void PaintDocComboBox(Document doc, double dpiScale, UIClashForm uiform)
        {
            uiform.comboBoxCheck.DisplayMember = "Title";
            uiform.comboBoxDetect.DisplayMember = "Title";
            uiform.comboBoxCheck.ItemHeight = (int)Math.Round(17 * dpiScale);
            uiform.comboBoxDetect.ItemHeight = (int)Math.Round(17 * dpiScale);
            uiform.comboBoxCheck.Items.Add(doc);
            uiform.comboBoxDetect.Items.Add(doc);
            if (DTL.docs == null)
                DTL.docs = new System.Collections.Generic.List<Document>();
            if (!DTL.docs.Contains(doc))
                DTL.docs.Add(doc);
        }
    }
}
