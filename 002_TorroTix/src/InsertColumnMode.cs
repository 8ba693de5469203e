public class InsertColumnMode
{
    /// <summary>
    /// Static, so the value is shared by every command in the session until something reassigns it.
    /// </summary>
    public static GridMode InsertMode = GridMode.CreateNotDefault;
}
