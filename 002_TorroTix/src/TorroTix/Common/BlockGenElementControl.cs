using System.Windows.Forms;

namespace TorroTix.Common
{
    /// <summary>
    /// 由 CAD 块生成构件的参数面板：构件的放置标高（默认为给定的高度），双头时另有前端一组。
    /// </summary>
    public partial class BlockGenElementControl : UserControl
    {
        private double m_Elevation;
        private bool m_bDouble;
        private Label label_Elevation;
        private TextBox textBox_Elevation;
        private Label label_ElevationFront;
        private TextBox textBox_ElevationFront;

        public BlockGenElementControl(double elevation, bool bDouble)
        {
            m_Elevation = elevation;
            m_bDouble = bDouble;

            label_Elevation = new Label { AutoSize = true, Location = new System.Drawing.Point(8, 12), Name = "label_Elevation", Text = "放置标高(mm)：" };
            textBox_Elevation = new TextBox { Location = new System.Drawing.Point(110, 8), Name = "textBox_Elevation", Size = new System.Drawing.Size(120, 21), Text = (m_Elevation * 304.8).ToString() };
            Controls.Add(label_Elevation);
            Controls.Add(textBox_Elevation);
            if (m_bDouble)
            {
                label_ElevationFront = new Label { AutoSize = true, Location = new System.Drawing.Point(8, 40), Name = "label_ElevationFront", Text = "前端标高(mm)：" };
                textBox_ElevationFront = new TextBox { Location = new System.Drawing.Point(110, 36), Name = "textBox_ElevationFront", Size = new System.Drawing.Size(120, 21), Text = (m_Elevation * 304.8).ToString() };
                Controls.Add(label_ElevationFront);
                Controls.Add(textBox_ElevationFront);
            }
            Name = "BlockGenElementControl";
        }
    }
}
