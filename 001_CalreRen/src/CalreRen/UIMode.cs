/*
 * Chooses the interface style: Ribbon when visual styles are enabled for client areas and the
 * template file named in ProgDllNames exists, Normal otherwise.
 */
using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 获得插件运行环境界面类型
    /// </summary>
    public class UIMode
    {
        // 获取当前软件界面窗口类型
        public static EvleTraStyle GetCurrentUIMode()
        {
            var currentMode = Application.VisualStyleState;
            var isRibbonTemplateExit = System.IO.File.Exists(ProgDllNames.绘模板文件存在);
            // Flag test on the VisualStyleState bit field; both conditions must hold for Ribbon.
            if ((currentMode & System.Windows.Forms.VisualStyles.VisualStyleState.ClientAreaEnabled) == System.Windows.Forms.VisualStyles.VisualStyleState.ClientAreaEnabled && isRibbonTemplateExit)
            {
                return EvleTraStyle.Ribbon;
            }
            else
            {
                return EvleTraStyle.Normal;
            }
        }
    }
}
