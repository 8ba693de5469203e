using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace TorroTix
{
    /// <summary>
    /// 风管生成的输入参数（FormDuctCreate 的结果）：系统、类型、标高、是否连接管件、对齐与偏移、图层选项和高度。
    /// </summary>
    public class DuctInputParas
    {
        public MechanicalSystemType SystemType;
        public DuctType DuctType;
        public Level Level;
        public bool LinkFitting;
        public bool DuctAlignmentDefault;
        public double OffsetDefault;
        public bool BLayer1;
        public bool BLayer2;
        public double DefaultHeight;
        public double AllOffset;

        public DuctInputParas(MechanicalSystemType systemType, DuctType ductType, Level level, bool linkFitting, bool ductAlignmentDefault,
            double offsetDefault, bool bLayer1, bool bLayer2, double defaultHeight, double allOffset)
        {
            SystemType = systemType;
            DuctType = ductType;
            Level = level;
            LinkFitting = linkFitting;
            DuctAlignmentDefault = ductAlignmentDefault;
            OffsetDefault = offsetDefault;
            BLayer1 = bLayer1;
            BLayer2 = bLayer2;
            DefaultHeight = defaultHeight;
            AllOffset = allOffset;
        }
    }
}
