using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalreRen
{
    /// <summary>
    /// 当前 Revit 环境与窗体记忆缓存
    /// </summary>
    public static class MyRevitBase
    {
        /// <summary>
        /// 当前的 UIApplication、UIDocument 与 Document，由命令在运行时设置
        /// </summary>
        public static class MyBaseapp
        {
            public static UIApplication uiapp;
            public static UIDocument uidoc;
            public static Document currentDoc;
        }

        public static class MyBase
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto)]
            private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

            /// <summary>窗口的类名</summary>
            public static string GetWindowClassName(IntPtr hWnd)
            {
                StringBuilder sb = new StringBuilder(256);
                GetClassName(hWnd, sb, sb.Capacity);
                return sb.ToString();
            }
        }

        /// <summary>
        /// 窗体控件值的缓存：按窗体名与键保存字符串，本次运行内有效
        /// </summary>
        public static class MyMemory
        {
            private static readonly Dictionary<string, Dictionary<string, string>> cache = new Dictionary<string, Dictionary<string, string>>();

            /// <summary>没有保存时返回空字符串</summary>
            public static string ReadMemory_Cache(string formName, string key)
            {
                Dictionary<string, string> form;
                string value;
                if (cache.TryGetValue(formName, out form) && form.TryGetValue(key, out value))
                {
                    return value;
                }
                return "";
            }

            /// <summary>没有保存或转换失败时返回默认值</summary>
            public static T ReadMemory_Cache<T>(Func<string, T> parse, T defaultValue, string formName, string key)
            {
                string value = ReadMemory_Cache(formName, key);
                if (value == "")
                {
                    return defaultValue;
                }
                try
                {
                    return parse(value);
                }
                catch (FormatException)
                {
                    return defaultValue;
                }
            }

            public static void WriteMemory_Cache(string formName, string key, string value)
            {
                Dictionary<string, string> form;
                if (!cache.TryGetValue(formName, out form))
                {
                    form = new Dictionary<string, string>();
                    cache.Add(formName, form);
                }
                form[key] = value;
            }
        }
    }

    public static class MyMemoryExtension
    {
        /// <summary>
        /// 以窗体名为节，保存一个键值到缓存
        /// </summary>
        public static void WriteMemory_KB(this Form form, string key, object value)
        {
            MyRevitBase.MyMemory.WriteMemory_Cache(form.Name, key, Convert.ToString(value));
        }
    }
}
