using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RemoveOverLap
{
    /// <summary>
    /// How one element lies against another: apart, crossing, or inside it (内含).
    /// </summary>
    public enum ElementRelation
    {
        None,
        Intersect,
        内含
    }

    /// <summary>
    /// The failures of CheckOverlapElement's trial transactions are handled as any other: warnings are deleted.
    /// </summary>
    public class FailureHandler : CalreRen.BRIRODORFailuresPreprocessor
    {
    }

    /// <summary>
    /// Lists the overlapping pairs that CheckOverlapElement found ("id_id"); picking a pair selects both elements.
    /// </summary>
    public class CheckOverlapElementsForm : Form
    {
        private readonly Document doc;
        private readonly ListBox listBox = new ListBox { Dock = DockStyle.Fill };

        public CheckOverlapElementsForm(List<string> dupelist, Document doc)
        {
            this.doc = doc;
            Text = "重叠图元: " + dupelist.Count;
            StartPosition = FormStartPosition.Manual;
            Width = 300;
            Height = 400;
            listBox.Items.AddRange(dupelist.ToArray());
            listBox.SelectedIndexChanged += (s, e) => SelectPair(listBox.SelectedItem as string);
            Controls.Add(listBox);
        }

        /// <summary>
        /// Selects the two elements of an "id_id" entry in the document.
        /// </summary>
        public void SelectPair(string pair)
        {
            if (pair == null)
            {
                return;
            }
            List<ElementId> ids = pair.Split('_').Select(s => new ElementId(int.Parse(s))).ToList();
            new UIDocument(doc).Selection.SetElementIds(ids);
        }
    }
}
