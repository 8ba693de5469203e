namespace CalreRen
{
    /// <summary>
    /// ini 节名、键名与字符串拼接用的常量
    /// </summary>
    public static class KEY
    {
        public const string BACKSLASH = "\\";
        public const string FAM = "Family";
        public const string PATH = "Path";
        public const string FILE = "File";
        /// <summary>链接实例参照字符串的开头</summary>
        public const string CA = "";
        /// <summary>参照字符串的字段分隔符</summary>
        public const string ODD = ":";
        /// <summary>无实例时的占位</summary>
        public const string SUBSTRACT = "0";
        /// <summary>链接文档内参照的字段分隔符</summary>
        public const string STRAIGHT = ":";
    }

    /// <summary>询问对话框的标题</summary>
    public static class QUERY
    {
        public const string QUE = "询问";
    }

    /// <summary>错误对话框的标题</summary>
    public static class ERROR
    {
        public const string ERR = "错误";
    }
}
