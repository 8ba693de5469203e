namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 全局变量：设计数据访问对象。
    /// </summary>
    public static class StaticVariable
    {
        /// <summary>
        /// 设计数据访问对象；未连接数据库时为 null。
        /// </summary>
        public static object DACAccess { get; set; }
    }
}
