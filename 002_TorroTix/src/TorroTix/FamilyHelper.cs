using System.IO;

namespace TorroTix
{
    /// <summary>
    /// 默认族的种类：机柜、线槽、风管、管道、灯具、电箱。
    /// </summary>
    public enum FamilyType
    {
        ElectricalCabinet,
        CableTray,
        Duct,
        Conduit,
        LampSource,
        ElectricalDistrBoard
    }

    public static partial class FamilyHelper
    {
        /// <summary>
        /// 某种默认族所在的文件夹：插件旁的 Family\{种类}。
        /// </summary>
        public static string GetFamilyPath(FamilyType type)
        {
            string dir = Path.GetDirectoryName(typeof(FamilyHelper).Assembly.Location);
            return Path.Combine(dir, "Family", type.ToString());
        }
    }
}
