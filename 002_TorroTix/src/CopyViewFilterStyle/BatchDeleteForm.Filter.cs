/*
 * Flag values that can be combined: ParameterFilter | MaterialFilter (3) marks both, and UnUse (0)
 * marks neither.
 */
using System;

namespace CopyViewFilterStyle
{
    public partial class BatchDeleteForm
    {
        /// <summary>
        /// 名称所指：参数过滤器、材质，或两者
        /// </summary>
        [Flags]
        private enum BrirodorFilter
        {
            UnUse = 0,
            ParameterFilter = 1,
            MaterialFilter = 2
        }
    }
}
