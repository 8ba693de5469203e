/*
 * Keeps the UIApplication given to Initialize in a static property, which stays null until
 * Initialize runs.
 */
using Autodesk.Revit.UI;

namespace setting.BasicPlug
{
    /// <summary>
    /// 插件初始化：记录当前 Revit 应用
    /// </summary>
    public static class Plug
    {
        public static UIApplication UiApp { get; private set; }

        public static void Initialize(UIApplication uiApp)
        {
            UiApp = uiApp;
        }
    }
}
