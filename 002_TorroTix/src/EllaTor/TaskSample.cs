namespace EllaTor
{
    /// <summary>
    /// 任务开关
    /// </summary>
    public static class TaskSample
    {
        /// <summary>
        /// 视图切换
        /// </summary>
        public static class Switch
        {
            /// <summary>
            /// 为真时，空闲时关闭其他已打开的视图（一次）
            /// </summary>
            public static bool IsSwith1;
        }

        /// <summary>
        /// 批量任务
        /// </summary>
        public static class Array
        {
            /// <summary>
            /// 为真时，记录模型线转房间过程中新增的图元
            /// </summary>
            public static bool RvtCurve2Rm_bln;
        }
    }
}
