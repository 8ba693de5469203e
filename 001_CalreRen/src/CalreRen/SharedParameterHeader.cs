using System.Collections.Generic;

namespace CalreRen
{
    /// <summary>
    /// 共享给各窗体的参数值，键为 "节名_键名"；OTSetting.Read 先查这里，再读ini文件
    /// </summary>
    public static class SharedParameterHeader
    {
        public static IDictionary<string, string> SheredParameters = new Dictionary<string, string>();
        public static IDictionary<string, string> CompareParameters = new Dictionary<string, string>();
    }
}
