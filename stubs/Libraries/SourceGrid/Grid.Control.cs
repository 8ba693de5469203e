// Replaces SourceGrid's Grid control (not on NuGet): the grid hands on to WinForms DataGridView.
namespace SourceGrid
{
    /// <summary>The grid control; rows and cells are DataGridView's.</summary>
    public partial class Grid : System.Windows.Forms.DataGridView
    {
    }
}
