using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 机电族的种类。
    /// </summary>
    public enum FamilyType
    {
        Conduit,
        CableTray,
        Duct,
        ElectricalCabinet,
        LampSource,
        ElectricalDistrBoard
    }

    /// <summary>
    /// 某类机电族，或某文档中的族与标高。
    /// </summary>
    public partial class FamilyHelper
    {
        private FamilyType m_familyType;
        private Document m_doc;

        public FamilyHelper(FamilyType familyType)
        {
            m_familyType = familyType;
        }

        public FamilyHelper(Document doc)
        {
            m_doc = doc;
        }

        /// <summary>
        /// 某种默认族所在的文件夹：插件旁的 Family\{种类}。
        /// </summary>
        public static string GetFamilyPath(FamilyType type)
        {
            string dir = Path.GetDirectoryName(typeof(FamilyHelper).Assembly.Location);
            return Path.Combine(dir, "Family", type.ToString());
        }

        /// <summary>
        /// 文档的全部标高，按高度排序。
        /// </summary>
        public List<Level> GetLevelList()
        {
            return new FilteredElementCollector(m_doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(lv => lv.Elevation).ToList();
        }
    }
}
