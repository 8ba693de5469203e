namespace OBDAVIA
{
    /// <summary>
    /// 下拉框中的列项: the combo box shows and measures its Name.
    /// </summary>
    public class ColumnListItem
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
