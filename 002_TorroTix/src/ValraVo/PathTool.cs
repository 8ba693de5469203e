/*
 * Resolves the folder that images are loaded from: an Images folder beside the running add-in
 * assembly when it exists, otherwise the caller's default. KMPathTool returns the same path
 * without its trailing separator, and Lang passes interface text through unchanged.
 */
using System.IO;
using System.Reflection;

namespace ValraVo
{
    /// <summary>
    /// 图片路径：插件目录下的Images文件夹，没有时用给定的默认路径
    /// </summary>
    public class PathTool
    {
        public static string GetImagePath(string defaultPath)
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Images");
            // The separator is appended so a file name can be joined directly; the default path
            // comes back exactly as given.
            return Directory.Exists(path) ? path + Path.DirectorySeparatorChar : defaultPath;
        }
    }

    /// <summary>
    /// 图片路径（不带末尾的分隔符，调用处自己接上子路径）
    /// </summary>
    public class KMPathTool
    {
        public static string GetImagePath(string defaultPath)
        {
            // TrimEnd removes every trailing slash or backslash, so a default path passed with a
            // separator also comes back without one.
            return PathTool.GetImagePath(defaultPath).TrimEnd('\\', '/');
        }
    }

    /// <summary>
    /// 界面文字：中文界面显示原文
    /// </summary>
    public class Lang
    {
        public static string C2R(string text)
        {
            return text;
        }
    }
}
