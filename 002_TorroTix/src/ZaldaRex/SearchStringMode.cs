namespace ZaldaRex
{
    /// <summary>
    /// 名称匹配: two names match when either holds the other, spaces and case aside.
    /// </summary>
    public static class SearchStringMode
    {
        public static bool SearchString(string source, string target)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(target))
            {
                return false;
            }
            string a = source.Replace(" ", "").ToUpper();
            string b = target.Replace(" ", "").ToUpper();
            return a.Contains(b) || b.Contains(a);
        }
    }
}
