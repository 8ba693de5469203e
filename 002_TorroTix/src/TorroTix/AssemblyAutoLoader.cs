/*
 * Makes the runtime look in one folder for assemblies it cannot find by itself. By default that
 * folder is the one this assembly was loaded from. AutoLoader stores the folder in a static field
 * and subscribes ResolveEventHandler to AssemblyResolve on the current AppDomain. The handler then
 * maps each failed request to a file in that folder. AutoLoader must run before code that needs
 * such an assembly is first reached.
 */
namespace TorroTix
{
    using System;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Reflection;
    using System.IO;
    using System.Management;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// <para>程序集自动加载器</para>
    /// <para>通过程序集解析事件，动态加载指定目录下的程序集，以达到</para>
    /// <para>将程序集独立放到一个文件夹（方便管理）同时又不用拷贝到.addin</para>
    /// </summary>
    public class AssemblyAutoLoader
    {

        /// <summary>
        /// Every later resolve request reads this value; a second AutoLoader call overwrites it and
        /// subscribes the handler a second time.
        /// </summary>
        private static string m_DllFileDir;

        /// <summary>
        /// Inlining is turned off so that GetExecutingAssembly reports this assembly and not the
        /// caller's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AutoLoader(string strDlLFileDir = null)
        {
            Assembly ExecuteDLL = Assembly.GetExecutingAssembly();
            AppDomain CurrentAppDomain = AppDomain.CurrentDomain;//获取当前应用程序域。
            m_DllFileDir = strDlLFileDir ?? Path.GetDirectoryName(ExecuteDLL.Location);

            // 程序集处理事件
            CurrentAppDomain.AssemblyResolve += new ResolveEventHandler(AssemblyAutoLoader.ResolveEventHandler);
        }
        /// <summary>
        /// 程序集处理事件
        /// </summary>
        /// <param name="sender">触发此事件的对象</param>
        /// <param name="args">事件数据</param>
        /// <returns>已解析的程序集</returns>
        private static Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            // args.Name为字符串，表示要解析的程序集的名称。
            // System.Reflection.AssemblyName 代表一个程序集的全名。
            AssemblyName assembly = new AssemblyName(args.Name);
            string strDll = assembly.Name + ".dll";
            string strDllPath = Path.Combine(AssemblyAutoLoader.m_DllFileDir, strDll);
            Assembly ass = null;
            // When the file is not there, the handler returns null and the runtime reports the
            // load failure as usual.
            if (File.Exists(strDllPath))
            {
                //加载程序集
                if (ass == null)
                {
                    ass = Assembly.LoadFile(strDllPath);
                }
            }
            // 返回加载的程序集。
            return ass;
        }
    }
}
