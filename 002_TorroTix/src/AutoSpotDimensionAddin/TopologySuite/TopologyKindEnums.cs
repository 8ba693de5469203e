namespace AutoSpotDimensionAddin.TopologySuite
{
    /// <summary>
    /// How two plan polygons lie: apart, touching on the boundary only, or with interiors that meet.
    /// </summary>
    public enum TopologyRelateKindEnum
    {
        Disjoint,
        Touch,
        Inter
    }

    /// <summary>
    /// The boolean operations on plan polygons.
    /// </summary>
    public enum BooleanOperatorKindEnum
    {
        Union,
        Intersection,
        Difference
    }
}
