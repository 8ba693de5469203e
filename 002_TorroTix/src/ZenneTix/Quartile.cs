namespace ZenneTix
{
    /// <summary> 象限 </summary>
    public enum Quartile
    {
        One,
        Two,
        Three,
        Fourth
    }
}
