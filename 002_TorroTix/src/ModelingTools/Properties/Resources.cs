using System.Drawing;
using System.IO;

namespace ModelingTools.Properties
{
    /// <summary>
    /// 资源: the forms' icon. The icon file is not part of the sources; it is read from
    /// Resources\MainIcon.ico beside the add-in assembly, and is null (the default icon) without it.
    /// </summary>
    internal static class Resources
    {
        internal static Icon MainIcon
        {
            get
            {
                string path = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", "MainIcon.ico");
                return File.Exists(path) ? new Icon(path) : null;
            }
        }
    }
}
