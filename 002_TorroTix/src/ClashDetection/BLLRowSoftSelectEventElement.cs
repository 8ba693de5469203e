using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// Row controller of the soft result grid: a double click on a row selects its two elements in
    /// Revit and raises DTL.softcolorevent, which colours what lies around the picked one.
    /// </summary>
    class BLLRowSoftSelectEventElement
    {
        private readonly UISoftGridForm form;

        public BLLRowSoftSelectEventElement(UISoftGridForm form)
        {
            this.form = form;
            form.grid.CellDoubleClick += OnDoubleClick;
        }

        /// <summary>
        /// The ids are in the columns 参考图元Id and 待测图元Id; a row without them is ignored.
        /// </summary>
        private void OnDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || form.uiApp == null)
                return;
            form.PositionRow = e.RowIndex;
            DTL.GridRow = e.RowIndex;
            List<ElementId> ids = new List<ElementId>();
            foreach (DataGridViewColumn column in form.grid.Columns)
            {
                int id;
                if ((column.HeaderText == "参考图元Id" || column.HeaderText == "待测图元Id")
                    && int.TryParse(form.grid.Rows[e.RowIndex].Cells[column.Index].Value?.ToString(), out id))
                    ids.Add(new ElementId(id));
            }
            if (ids.Count == 0)
                return;
            form.uiApp.ActiveUIDocument.Selection.SetElementIds(ids);
            DTL.softcolorevent?.Raise();
        }
    }
}
