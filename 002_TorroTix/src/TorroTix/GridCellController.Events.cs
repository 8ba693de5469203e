/*
 * Declares the delegate type for events on SourceGrid cell contexts.
 */
namespace TorroTix
{
    public partial class GridCellController
    {
        public delegate void GridCellEventHandler(SourceGrid.CellContext sender, System.EventArgs e);
    }
}
