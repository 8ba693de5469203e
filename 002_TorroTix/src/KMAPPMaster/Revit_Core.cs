namespace UMOP.common
{
    /// <summary>
    /// 宿主 Revit 的信息
    /// </summary>
    public static class Revit_Core
    {
        /// <summary>
        /// 当前用户的 Revit
        /// </summary>
        public static class USER
        {
            /// <summary>
            /// Revit 版本号，启动时由插件设置
            /// </summary>
            public static string AppVersion = "";
        }
    }
}
