/*
 * Describes a CAD block read from a linked drawing: its layer, the import instance id, the tag
 * layer, the block name and, optionally, its length, line value and five block values.
 */
namespace MellaLia
{
    /// <summary>
    /// 基础建模读到的 CAD 块：所在图层、图纸导入实例、标签图层、块名，以及块的尺寸值。
    /// </summary>
    public partial struct CADBlockInfo
    {
        public string m_DwgInstId;
        public string m_TagLayerName;
        public int m_AllLen;
        public string m_LineValue;
        public string[] m_BlockValues;

        /// <summary>
        /// Chaining to this() starts every field at its default. In this form m_AllLen is 0 and
        /// m_LineValue and m_BlockValues are null.
        /// </summary>
        public CADBlockInfo(string layerName, string dwgInstId, string tagLayerName, string blockName)
            : this()
        {
            m_LayerName = layerName;
            m_DwgInstId = dwgInstId;
            m_TagLayerName = tagLayerName;
            m_BlockName = blockName;
        }

        /// <summary>
        /// 带尺寸：总长、线值（毫米），块值按 5 到 1 的次序给出，存为 m_BlockValues[0..4] = 块值1..5。
        /// </summary>
        public CADBlockInfo(string layerName, string dwgInstId, string tagLayerName, string blockName, int allLen, string lineValue,
            string blockValue5, string blockValue4, string blockValue3, string blockValue2, string blockValue1)
            : this(layerName, dwgInstId, tagLayerName, blockName)
        {
            m_AllLen = allLen;
            m_LineValue = lineValue;
            // Reverses the argument order: passing p,q,r,s,t as blockValue5..1 stores [t,s,r,q,p],
            // so index 0 holds block value 1.
            m_BlockValues = new string[] { blockValue1, blockValue2, blockValue3, blockValue4, blockValue5 };
        }
    }
}
