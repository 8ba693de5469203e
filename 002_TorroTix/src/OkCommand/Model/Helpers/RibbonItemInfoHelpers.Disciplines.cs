using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using OkCommand.Model.BrirodorDockMenu;
using OkCommand.Services;

namespace OkCommand.Model.Helpers
{
    public static partial class RibbonItemInfoHelpers
    {
        /// <summary>
        /// The module whose disciplines BrirodorKM.xml lists (its root's Name), read with them.
        /// </summary>
        public static string BrirodorKmModuleName { get; private set; }

        /// <summary>
        /// The dock menu's disciplines, read from BrirodorKM.xml beside the add-in; none when the file is missing.
        /// </summary>
        public static IEnumerable<BrirodorKMDiscipline> BrirodorKmDisciplines
        {
            get
            {
                var path = Path.Combine(XS.BasePath, "BrirodorKM.xml");
                if (!File.Exists(path))
                {
                    return new List<BrirodorKMDiscipline>();
                }
                using var stream = File.OpenRead(path);
                var km = (BrirodorKM)new XmlSerializer(typeof(BrirodorKM)).Deserialize(stream);
                BrirodorKmModuleName = km.Name;
                return km.Disciplines ?? new List<BrirodorKMDiscipline>();
            }
        }
    }
}
