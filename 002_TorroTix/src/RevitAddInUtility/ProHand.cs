namespace RevitAddInUtility
{
    /// <summary>
    /// 许可权: the licence held on this machine and the add-ins it covers. The vendor's licence
    /// record and its check are not part of this code, so no licence is held and every add-in is refused.
    /// </summary>
    public static class ProHand
    {
        public static WL _wl = new WL();

        /// <summary>
        /// 是否有插件的使用权限
        /// </summary>
        public static bool GetJurisdiction(int pluginType)
        {
            return _wl.Licensed && _wl.PluginTypes.Contains(pluginType);
        }
    }

    /// <summary>
    /// 许可权信息
    /// </summary>
    public class WL
    {
        public bool Licensed { get; } = false;
        public string WLType_Text { get; } = "无";
        public System.Collections.Generic.List<int> PluginTypes { get; } = new System.Collections.Generic.List<int>();
    }
}
