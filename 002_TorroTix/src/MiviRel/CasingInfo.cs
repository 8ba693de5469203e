namespace MiviRel
{
    /// <summary>
    /// 套管信息: the casing that a CasingDisInfo measures from; its callers read no member of it.
    /// </summary>
    public class CasingInfo
    {
    }
}
