/*
 * Partial class that keeps the pipe setup's linked-file helper and its input parameters.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Exceptions;

using CalreRen.Common;
using CalreRen;
using InstanceParameter = MellaLia.InstanceParameter;

namespace TorroTix
{
    /// <summary>
    /// 管道材料环境设置信息
    /// 1、管道类型(Pipe Segment)
    /// </summary>
    public partial class PipeSystem
    {
        /// <summary>
        /// 链接文件辅助对象
        /// </summary>
        private LinkedDwgHelper m_linkdwgHelper;
        /// <summary>
        /// InstanceParameter here is MellaLia.InstanceParameter through the using alias, not a
        /// Revit type.
        /// </summary>
        private List <InstanceParameter> m_InputPara;
    }
}
