namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Which floors the command marks, in the order of the form's radio buttons.
    /// </summary>
    public enum RangeType
    {
        CurrentSelection = 0,
        CurrentView = 1,
        EntireProject = 2
    }

    /// <summary>
    /// The choices that FrmSpotDimension hands to the command. The range starts as the form's
    /// checked radio, the current view.
    /// </summary>
    public class IntermediateData
    {
        public RangeType RangeType { get; set; } = RangeType.CurrentView;

        public bool IsOnlyLowerFloor { get; set; }

        public bool IsRelative { get; set; }
    }
}
