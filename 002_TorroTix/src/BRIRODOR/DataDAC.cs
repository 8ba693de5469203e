namespace BRIRODOR.DataDAC
{
    /// <summary>
    /// The turning sense that counts as a positive angle.
    /// </summary>
    public enum PositiveAngle
    {
        ClockWise,
        Counterclockwise
    }
}
