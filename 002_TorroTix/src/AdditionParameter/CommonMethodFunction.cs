/*
 * Walks a backslash-separated path up a given number of levels by cutting at the last backslash,
 * and keeps no state. Example: GetParentPath("C:\\a\\b", 2) gives "C:\\a" and then "C:". A third
 * step finds no backslash but does find a colon, and returns null. A segment with no colon gets a
 * backslash appended, and the next step strips it again.
 */
using Autodesk.Revit.DB;
using System;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AdditionParameter
{
    class CommonMethodFunction
    {
        public static string GetParentPath(string Pathstr, int num)
        {
            string path = Pathstr;
            for (int i = 0; i < num; i++)
            {
                if (path.Contains("\\"))
                {
                    path = GetCurrentPath(path);
                }
                else
                {
                    if (path != "")
                    {
                        if (path.Contains(":"))
                        {
                            path = null;
                            break;
                        }
                        path += "\\";
                    }
                }
            }
            return path;
        }
    
        private static string GetCurrentPath(string str)
        {
            string text = str.Substring(0, str.LastIndexOf('\\'));
            return text;
        }
    }
}
