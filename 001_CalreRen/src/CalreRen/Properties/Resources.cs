using System.Globalization;
using System.Resources;

namespace CalreRen.Properties
{
    /// <summary>
    /// 窗体标题等字符串资源（Properties/Resources.resx）
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("CalreRen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }
    }
}
