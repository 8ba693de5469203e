namespace BRABETRA
{
    /// <summary>
    /// A wall that hosts a beam made by AddBeamInWall.
    /// </summary>
    public class BeamHostClass
    {
    }
}
