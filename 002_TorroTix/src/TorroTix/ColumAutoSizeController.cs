using System;
using SourceGrid;

namespace BrabeTra
{
    /// <summary>
    /// 单元格值改变时，按内容调整其所在列的宽度。
    /// </summary>
    public class ColumAutoSizeController : SourceGrid.Cells.Controllers.ControllerBase
    {
        public override void OnValueChanged(CellContext sender, EventArgs e)
        {
            sender.Grid.AutoResizeColumn(sender.Position.Column);
        }
    }
}
