/*
 * Centres a WinForms form over the Revit view window whose view name matches the active view,
 * using that UIView's screen rectangle. If no open UIView matches, the form is left where it is.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace ManageElementExplain
{
    // 提供UIView定位操作的静态工具类
    internal class FormLocationClass
    {
        /// <summary>
        /// 智能定位窗口到当前活动视图的中心位置
        /// 核心定位逻辑，将窗口精准放置在Revit界面的中央
        /// </summary>
        public static void FormLocation(UIApplication uiApp,  Form form)
        {
            Document doc = uiApp.ActiveUIDocument.Document;
            // 获取当前Revit中的所有打开视图
            IList<UIView> collection = uiApp.ActiveUIDocument.GetOpenUIViews();
            // 筛选出与当前活动文档视图名称一致的视图
            string docActiveViewname = uiApp.ActiveUIDocument.ActiveView.Name;
            // Views are matched by name rather than id, and the first match wins.
            UIView res = collection.Select(uiview => new { uiview, eleview = doc.GetElement(uiview.ViewId) })
                .Where(a => a.eleview.Name.Equals(docActiveViewname))
                .Select(a => a.uiview)
                .FirstOrDefault();
            if (res == null)
            {
                return;
            }

            // 计算当前视图的中心点坐标

            Autodesk.Revit.DB.Rectangle rect = res.GetWindowRectangle();
            XYZ Origin = new XYZ(rect.Left, rect.Top, 0);
            XYZ end = new XYZ(rect.Right, rect.Bottom, 0);
            // Half the window's width and height give its centre offset. For example, Left 100,
            // Right 900, Top 50 and Bottom 650 give 400 and 300. A 300×200 form then lands at
            // (100+400−150, 50+300−100) = (350, 250). FixFormSize runs before Width and Height are
            // read.
            int middleWidth = (int)((end.X - Origin.X) / 2.0);
            int middleHeight = (int)((end.Y - Origin.Y) / 2.0);
            // 创建进程对象以获取屏幕设备上下文
            Process currentProcess = Process.GetCurrentProcess();
            IntPtr dc = Win32.GetDC(currentProcess.MainWindowHandle);
            // 固定窗口大小（非用户可调整）
            form.FixFormSize();
            // 计算窗口位置：中心点坐标减去窗口半径
            form.Location = new System.Drawing.Point((int)Origin.X + middleWidth - (int)(form.Width / 2.0), (int)Origin.Y + middleHeight - (int)(form.Height / 2.0));
        }
    }
}
