namespace System
{
    /// <summary>
    /// The protector's reader of hidden values. The values are not decoded here: every read is
    /// refused.
    /// </summary>
    internal static class GlsPro
    {
        internal static bool ConvertBoolReplace(string hidden)
        {
            throw new NotSupportedException("Hidden value " + hidden + " is not decoded.");
        }
    }
}
