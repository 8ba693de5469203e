using System.Drawing;

namespace TorroTix
{
    /// <summary>
    /// The styled views of the table grid: cadcellstyle for the odd text rows, obstaclestyle for
    /// the image column.
    /// </summary>
    public class GridStyleModel
    {
        public static readonly GridStyleModel cadcellstyle = new GridStyleModel(Color.FromArgb(212, 206, 255));
        public static readonly GridStyleModel obstaclestyle = new GridStyleModel(Color.FromArgb(242, 255, 204));

        public GridStyleModel(Color backColor)
        {
            CenterStyleCell view = new CenterStyleCell();
            view.BackColor = backColor;
            this.View = view;
        }

        public SourceGrid.Cells.Views.IView View { get; private set; }
    }
}
