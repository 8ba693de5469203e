namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// The command's name and the spot type it places, and the last choices of FrmSpotDimension,
    /// kept for the next run of the session.
    /// </summary>
    public static class GlobalParam
    {
        public static string CmdName = "自动标注高程点";

        public static string SpotDimensionTypeName = "三角形(相对)";

        /// <summary>
        /// Offset of the spot's text from the marked point, in mm.
        /// </summary>
        public static double elevation_Offset { get; set; }

        public static bool IsRelativeElevation { get; set; }

        public static bool IsOnlyLowerFloor { get; set; }
    }
}
