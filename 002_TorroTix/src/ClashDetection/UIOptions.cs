namespace ClashDetection
{
    /// <summary>
    /// Display options of the soft result form. The form keeps one in a field and reads no member
    /// of it.
    /// </summary>
    class UIOptions
    {
    }
}
