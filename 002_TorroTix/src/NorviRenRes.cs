/// <summary>
/// Names of the add-in's resources.
/// </summary>
public static class NorviRenRes
{
    /// <summary>
    /// Base name of the label resources that RM reads (NorviRenRes.resx, embedded in NorviRen.dll).
    /// </summary>
    public static string STR_GLSRNKMResourcesPath = "NorviRen.NorviRenRes";
}
