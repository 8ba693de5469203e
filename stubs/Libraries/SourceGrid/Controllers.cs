// Replaces SourceGrid (4.x): the cell controller base class, for this project's callers.
using System;

namespace SourceGrid.Cells.Controllers
{
    /// <summary>A controller that hears a cell's clicks and value changes.</summary>
    public partial class ControllerBase
    {
        public virtual void OnClick(CellContext sender, EventArgs e) { }
        public virtual void OnValueChanged(CellContext sender, EventArgs e) { }
    }
}
