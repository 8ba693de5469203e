using System;
using System.Linq;
using System.Reflection;

namespace RevitAddInUtility
{
    /// <summary>
    /// 插件公用工具: one instance per session; view-name composition for the sheet commands and the
    /// unloading of a named assembly before a window is built.
    /// </summary>
    public class DllTool
    {
        private static DllTool instance;

        public static DllTool Instance()
        {
            if (instance == null)
            {
                instance = new DllTool();
            }
            return instance;
        }

        /// <summary>
        /// 是否在视图名前加图纸编码: off unless the environment variable NORVIREN_CSPBM is "1".
        /// </summary>
        public bool GetCSPBM()
        {
            return Environment.GetEnvironmentVariable("NORVIREN_CSPBM") == "1";
        }

        /// <summary>
        /// 拼接视图名称: the name with the mark appended once, led by the sheet number and "-" when withNumber is set.
        /// </summary>
        public string GetCSPJC(string name, string mark, string sheetNumber, bool withNumber)
        {
            string result = name.Contains(mark) ? name : name + mark;
            if (withNumber && !result.StartsWith(sheetNumber))
            {
                result = sheetNumber + "-" + result;
            }
            return result;
        }

        /// <summary>
        /// 卸下已载入的同名程序集: .NET Framework cannot unload an assembly, so this only reports whether one by that name is loaded.
        /// </summary>
        public static bool Detach(string assemblyName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == assemblyName);
        }
    }
}
