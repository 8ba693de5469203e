/*
 * Declares the kernel32 profile functions that OTSetting uses to read and write INI files. No
 * CharSet is given, so strings marshal as ANSI, and section, key and value text pass through the
 * system code page.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace CalreRen
{
    /// <summary>
    /// Windows API的成员声明
    /// </summary>
    class IniAccess
    {
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);
    }
}
