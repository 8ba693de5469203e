using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace TorroTix
{
    public static partial class CommFuncHelper
    {
        /// <summary>
        /// 类别列表转为 CategorySet。
        /// </summary>
        public static CategorySet ToCategorySet(this List<Category> catlist)
        {
            CategorySet cs = new CategorySet();
            foreach (Category cat in catlist)
            {
                cs.Insert(cat);
            }
            return cs;
        }

        /// <summary>
        /// 文件被其他程序占用（无法独占打开）时为 true；文件不在时为 false。
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
    }
}
