/*
 * Keeps one DllTool from DllTool.GetInstance in a static field.
 */
using BRIRODORRevit;

namespace TorroTix
{
    /// <summary>
    /// 全局常量：各命令共用的授权工具。
    /// </summary>
    public static class GlbConstants
    {
        public static DllTool dllTool = DllTool.GetInstance();
    }
}
