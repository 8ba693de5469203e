namespace RevitCore
{
    /// <summary>
    /// 组合名称的结果: the new name, read as FamilyName when families are renamed and as TypeName
    /// when types are.
    /// </summary>
    public struct struResult
    {
        public string FamilyName;
        public string TypeName;
    }

    public static class NameUtils
    {
        /// <summary>
        /// 组合名称: prefix + the name with str inserted at character place (0 is the start, past
        /// the end is the end) + suffix.
        /// </summary>
        public static struResult CombinString(string name, string prefix, string str, int place, string suffix)
        {
            if (place < 0) place = 0;
            if (place > name.Length) place = name.Length;
            string newName = prefix + name.Insert(place, str) + suffix;
            return new struResult { FamilyName = newName, TypeName = newName };
        }
    }
}
