namespace TelnoTra
{
    /// <summary>
    /// The view-state marker: views and view filters whose name contains ViewModeParameter were
    /// made by the view-state tool, and vvCommand clears them before FormSet opens.
    /// </summary>
    public static class ViewModelInfo
    {
        public static string ViewModeParameter = "_VVMode";
    }
}
