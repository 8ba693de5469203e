/*
 * Passes a SourceGrid cell's value-change and click notifications on to whoever subscribes to
 * ClickEvent and ValueChangedEvent.
 */
using System.Management;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

namespace TorroTix
{
    public partial class GridCellController : ControllerBase
    {
        public event GridCellController.GridCellEventHandler ClickEvent;
        public event GridCellController.GridCellEventHandler ValueChangedEvent;

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            if (this.ValueChangedEvent != null)
                this.ValueChangedEvent(sender, e);
            // Subscribers run before the base handler here, whereas OnClick raises its event
            // without calling the base OnClick.
            base.OnValueChanged(sender, e);
        }

        public override void OnClick(SourceGrid.CellContext sender, System.EventArgs e)
        {
            if (this.ClickEvent != null)
                this.ClickEvent(sender, e);
        }
    }
}
