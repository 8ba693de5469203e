namespace NorviRen
{
    /// <summary>
    /// 孔洞套管的扩展存储键
    /// </summary>
    public static class GlobalParameters
    {
        /// <summary>
        /// 族类别方案（字段名同 GUID）
        /// </summary>
        public const string FABHOLDER_S_KEY_FAMILY_UUID_KEY = "2f6a9c1e-3d4b-4e8a-9b71-0c5d2e911a01";
        /// <summary>
        /// 族类型方案（字段名同 GUID）
        /// </summary>
        public const string FABHOLDER_TYPE_S_KEY_UUID_KEY = "2f6a9c1e-3d4b-4e8a-9b71-0c5d2e911a02";
        /// <summary>
        /// 记录宿主 id 的参数名
        /// </summary>
        public const string HostID = "HostID";
    }
}
