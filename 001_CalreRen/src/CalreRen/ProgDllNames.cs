namespace CalreRen
{
    /// <summary>
    /// 程序使用的文件名、目录名与提示文字
    /// </summary>
    public static class ProgDllNames
    {
        /// <summary>信息配置文件：本机与共享目录下的ini文件名</summary>
        public static string 信息配置文件 = "BRIRODORConfig.ini";
        /// <summary>共享参数目录（在上级目录下）</summary>
        public static string 共享参数 = "SharedParameter" + KEY.BACKSLASH;
        /// <summary>软件加密配置文件（在上级目录下）</summary>
        public static string 软件加密配置文件 = "BRIRODORSecret.ini";
        /// <summary>族文件附加的材料文件后缀</summary>
        public static string 族材料附加Ext = ".sat";
        /// <summary>族目录列表的默认值（'$'分隔）</summary>
        public static string 族列表 = "";
        /// <summary>族文件全名列表的默认值（'$'分隔）</summary>
        public static string 族名称齐全 = "";
        /// <summary>打开器的说明文字</summary>
        public static string 在打开器找文件说明 = "请选择包含以下族文件的目录：";
        /// <summary>目录中查找的文件模式</summary>
        public static string 所有文件显示 = "*.*";
        /// <summary>族文件路径中必须含有的文字</summary>
        public static string 族名称 = ".rfa";
        /// <summary>是否已经选择了文件的提示</summary>
        public static string 是否已经选择了文件 = "选择“取消”将不再查找该族文件";
        /// <summary>Ribbon界面模板文件</summary>
        public static string 绘模板文件存在 = PathHelper.GetParentpath() + "RibbonTemplate.xml";
    }
}
