/*
 * Derives folders from the executing assembly's location: its own folder, and that folder's parent
 * with KEY.BACKSLASH appended, which OTSetting joins directly with file names.
 */
using System.IO;
using System.Reflection;

namespace CalreRen
{
    /*		 * 程序路径配置	*/
    /// <summary>
    /// 工具包反射程序路径
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// 当前目录
        /// </summary>
        public static string GetCurrentPath()
        {
            string currentPath;

            // 获取程序安装程序路径
            {
                currentPath = Assembly.GetExecutingAssembly().Location;
                currentPath = currentPath + KEY.BACKSLASH ;
                currentPath = currentPath.Replace("file:\\", "");
                // Whatever was appended above, trimming and then GetDirectoryName end on the
                // folder holding the assembly, with no trailing separator. Example:
                // C:\Tools\App\x.dll gives C:\Tools\App.
                currentPath = Path.GetDirectoryName(currentPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            }

            return currentPath;
        }
        /// <summary>
        /// 当前目录的父目录
        /// </summary>
        public static string GetParentpath()
        {
            string pathParentStr, currentPath;
            // 应用程序路径 &&加载效能计算构件
            currentPath = Assembly.GetExecutingAssembly().Location;
            currentPath = Path.GetDirectoryName(currentPath);
            // Example: C:\Tools\App\x.dll gives C:\Tools, and KEY.BACKSLASH is added next.
            pathParentStr = Directory.GetParent(currentPath).ToString();
            pathParentStr = pathParentStr + KEY.BACKSLASH;
            return pathParentStr;
        }
    }
}
