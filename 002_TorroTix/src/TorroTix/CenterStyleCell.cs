using System.Drawing;

namespace TorroTix
{
    /// <summary>
    /// A cell view with its text centred.
    /// </summary>
    public class CenterStyleCell : SourceGrid.Cells.Views.Cell
    {
        public CenterStyleCell()
        {
            this.BackColor = SystemColors.Window;
            this.ForeColor = SystemColors.WindowText;
            this.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }
    }
}
