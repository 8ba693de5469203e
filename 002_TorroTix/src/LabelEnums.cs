/// <summary>
/// Wall location lines, in the order of the labels that BRIRODORWallLocationLine lists (the index is the value).
/// </summary>
public enum WallLocationLineType
{
    WallCenterline,
    CoreCenterline,
    FinishFaceExterior,
    FinishFaceInterior,
    CoreExterior,
    CoreInterior
}

/// <summary>
/// Beam alignments (elevation along Z), in the order of the labels that BeamAlignment lists.
/// </summary>
public enum BeamAlignmentType
{
    CenterLeftRight,
    CenterFrontBack,
    Top,
    Bottom
}

/// <summary>
/// Wall alignments, in the order of the labels that WallAlignment lists.
/// </summary>
public enum WallAlignmentType
{
    Aligned,
    Cut,
    Projected,
    Split
}

/// <summary>
/// How columns are placed on grids.
/// </summary>
public enum GridMode
{
    CreateNotDefault
}

/// <summary>
/// Tolerances shared by the geometry helpers.
/// </summary>
public static class InternalConstants
{
    /// <summary>
    /// Points closer than this (feet, Revit's short-curve tolerance) count as one point.
    /// </summary>
    public static double DefaultMinEdgeDistance = 0.00256;
}
