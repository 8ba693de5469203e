using Autodesk.Revit.DB;

namespace ClashDetection
{
    /// <summary>
    /// 碰撞详细信息类
    /// </summary>
    public class CrashInfo
    {
        /// <summary>
        /// 图片缩略图
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// 参考模型图元Id
        /// </summary>
        public ElementId cid { get; set; }
        /// <summary>
        /// 参考模型图元类型
        /// </summary>
        public string ctype { get; set; }
        /// <summary>
        /// 待测模型图元Id
        /// </summary>
        public ElementId did { get; set; }
        /// <summary>
        /// 待测模型图元类型
        /// </summary>
        public string dtype { get; set; }
        /// <summary>
        /// 碰撞点的坐标
        /// </summary>
        public XYZ point { get; set; }
        /// <summary>
        /// 碰撞点的楼层
        /// </summary>
        public string level { get; set; }
        /// <summary>
        /// 碰撞点的轴网位置
        /// </summary>
        public string grid { get; set; }
        /// <summary>
        /// 参考模型名称
        /// </summary>
        public string cDocName { get; set; }
        /// <summary>
        /// 待测模型名称
        /// </summary>
        public string dDocName { get; set; }
        /// <summary>
        /// 碰撞类型
        /// </summary>
        public string crashType { get; set; }
        /// <summary>
        /// 问题描述
        /// </summary>
        public string WTMS { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string BZ { get; set; }
        /// <summary>
        /// 碰撞值
        /// </summary>
        public double d { get; set; }
   }
}
