/*
 * Two plain property holders pair Revit data: one describes a host element, possibly from a linked
 * model, with its transform, curve loops, solid and outline; the other holds a curve loop with its
 * lowest Z, element and message.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CaculateNetheight
{
    /// <summary>
    /// 宿主一些信息
    /// </summary>
    public class GridHostInfo
    {
        public Element hostEle { get; set; }
        public bool isLink { get; set; }
        public Transform hostTransform { get; set; }


        public List<CurveLoop> hostLoops { get; set; }
        public Solid hostSolid { get; set; }

        public Outline curlopOutline { get; set; }  
    }
    /// <summary>
    /// 具体模型构建信息
    /// </summary>
    public class GridInfo
    {
        public CurveLoop gridLoop { get; set; }
        public double minZ { get; set; }
        public Element ele { get; set; }
        public string message { get; set; }
    }
}
