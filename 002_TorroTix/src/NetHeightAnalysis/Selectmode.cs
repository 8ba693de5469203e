namespace NetHeightAnalysis
{
    /// <summary>
    /// Whether a grid row controller is zooming to an element (Center) or idle (Normal).
    /// </summary>
    public enum Selectmode
    {
        Normal,
        Center
    }

    /// <summary>
    /// Which documents the category tree picks from; a user check in the tree sets Both.
    /// </summary>
    public enum SelectLink
    {
        Both
    }
}
