/*
 * Gives a form's command name, which by default is its runtime class name. It loads a matching PNG
 * icon from an Images folder beside the executing assembly and falls back to the stock application
 * icon.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace EllaTor
{
    public partial class FormBaseIco
    {
        /// <summary>
        /// 命令类型：窗体类名
        /// </summary>
        protected virtual string GetCmdType()
        {
            return GetType().Name;
        }

        /// <summary>
        /// 命令图标：程序集旁 Images 文件夹中的 类型名.png，没有时用程序图标
        /// </summary>
        protected Bitmap GetIcon(string cmdType)
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Images", cmdType + ".png");
            return File.Exists(path) ? new Bitmap(path) : SystemIcons.Application.ToBitmap();
        }
    }
}
