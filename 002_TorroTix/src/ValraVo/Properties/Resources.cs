using System.Drawing;
using System.IO;

namespace NorviRen.Properties
{
    /// <summary>
    /// 资源: the add-in's form images. The image files are not part of the sources; formbar is read
    /// from Resources\formbar.png beside the add-in assembly, and is null (no background) without it.
    /// </summary>
    internal static class Resources
    {
        internal static Image formbar
        {
            get
            {
                string path = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources", "formbar.png");
                return File.Exists(path) ? Image.FromFile(path) : null;
            }
        }
    }
}
