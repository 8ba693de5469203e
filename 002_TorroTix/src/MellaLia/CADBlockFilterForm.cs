/*
 * Keeps the CAD blocks the user picked in one shared instance that NewClass creates on first use.
 * Every later caller gets that same instance and its list.
 */
using System.Collections.Generic;

namespace MellaLia
{
    /// <summary>
    /// 选择要识别的CAD块：选中的块（图层与块名）供BlockFilter判断可选的块
    /// </summary>
    public class CADBlockFilterForm
    {
        private static CADBlockFilterForm instance;

        /// <summary>
        /// 选中的CAD块
        /// </summary>
        public List<CADBlockInfo> cadBlockInfo = new List<CADBlockInfo>();

        /// <summary>
        /// 唯一的实例
        /// </summary>
        public static CADBlockFilterForm NewClass()
        {
            if (instance == null)
            {
                instance = new CADBlockFilterForm();
            }
            return instance;
        }
    }
}
