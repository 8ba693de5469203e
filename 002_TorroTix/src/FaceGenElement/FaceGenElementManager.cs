/*
 * Holds the face-to-element generation settings in one shared, lazily created instance. The dialog
 * reads level names and limits by integer index, and the three check states, the standard, the
 * host position and the host rotation through getters. An index with no entry gives an empty name
 * or a limit of 0. The enum fields start at SumNet, NegativeOne and Zero, and the check states
 * start false.
 */
using System.Collections.Generic;

namespace FaceGenElement
{
    /// <summary> 标准类型 </summary>
    internal enum StandardType
    {
        SumNet,
        SuperNet,
        HyperNet
    }

    /// <summary> 主体位置 </summary>
    internal enum PositionType
    {
        NegativeOne,
        MinusOne
    }

    /// <summary> 主体旋转角度 </summary>
    internal enum RotationType
    {
        Zero,
        Ninety,
        OneEighty,
        TwoSeventy
    }

    /// <summary>
    /// 由面生成图元的设置（单例）：各标高名称、各限值、勾选状态与标准、位置、旋转类型，
    /// 对话框的控件按名称从这里读取初值。
    /// </summary>
    internal class FaceGenElementManager
    {
        /// <summary>
        /// Created by the first GetInstance call and returned by every later one, so all callers
        /// read the same settings.
        /// </summary>
        private static FaceGenElementManager instance;

        private readonly Dictionary<int, string> levels = new Dictionary<int, string>();
        private readonly Dictionary<int, double> limits = new Dictionary<int, double>();
        private bool spotCoordState;
        private bool generateState;
        private bool organizeParamState;
        private StandardType standardType = StandardType.SumNet;
        private PositionType hostPosition = PositionType.NegativeOne;
        private RotationType hostRotation = RotationType.Zero;

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private FaceGenElementManager()
        {
        }

        public static FaceGenElementManager GetInstance()
        {
            if (instance == null)
                instance = new FaceGenElementManager();
            return instance;
        }

        public string GetLevelByIndex(int index)
        {
            // TryGetValue avoids a KeyNotFoundException, so an index such as -1 or 99 with no
            // entry returns an empty string.
            return levels.TryGetValue(index, out string level) ? level : string.Empty;
        }

        public double GetLimitByIndex(int index)
        {
            // An index with no entry yields 0, not an exception.
            return limits.TryGetValue(index, out double limit) ? limit : 0;
        }

        public bool GetSpotCoordState() => spotCoordState;

        public bool GetGenerateState() => generateState;

        public bool GetOrganizeParamState() => organizeParamState;

        public StandardType GetStandardType() => standardType;

        public PositionType GetHostPosition() => hostPosition;

        public RotationType GetHostRotation() => hostRotation;
    }
}
