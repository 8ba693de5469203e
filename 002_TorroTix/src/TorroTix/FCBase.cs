using Autodesk.Revit.DB;

namespace TorroTix
{
    /// <summary>
    /// 基础类型（独立基础、承台、桩）：编号为图纸中的块名。
    /// </summary>
    public class FCBaseType
    {
        public FCBaseType(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// 一个基础实例：类型与图纸中的位置（项目坐标）。
    /// </summary>
    public class FCBase
    {
        public FCBase(FCBaseType type, XYZ point)
        {
            Type = type;
            Point = point;
        }

        public FCBaseType Type { get; }

        public XYZ Point { get; }
    }
}
