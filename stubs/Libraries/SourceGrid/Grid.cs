// Replaces SourceGrid (not served by any registry): its Grid hands on to WinForms' DataGridView.
namespace SourceGrid
{
    /// <summary>A grid of cells: WinForms' DataGridView.</summary>
    public partial class Grid : System.Windows.Forms.DataGridView
    {
    }
}
