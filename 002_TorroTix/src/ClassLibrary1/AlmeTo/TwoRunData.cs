/*
 * Holds every setting of a two-run stair as plain auto-properties with no logic. These cover the
 * Revit context objects and name-keyed lookups of stair, level, railing, beam, column, top-rail
 * and floor types. They also cover the chosen type, levels and offsets, landing and step sizes,
 * railing options, and beam and column choices. It derives from StairsData and adds no methods, so
 * readers must check nulls and ranges themselves. References to the form, the external event
 * objects and the window-exchange data let one instance be passed around as shared state.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace ClassLibrary1.AlmeTo
{
    public class TwoRunData : StairsData
    {
        internal bool IsEditStairs { get; set; }
        /// <summary>
        /// Starts as null, so a list must be assigned before ids are added.
        /// </summary>
        internal List<ElementId> StairsIds { get; set; }
        /// <summary>
        /// Every dictionary property starts null until assigned; keys are strings, so one name maps
        /// to at most one entry.
        /// </summary>
        internal Dictionary<string, string> RecordDic { get; set; }
        /// <summary>
        /// The command data, UI application, UI document and document are set separately, so this
        /// class does not tie them to the same session or file.
        /// </summary>
        internal ExternalCommandData CommandData { get; set; }
        internal UIApplication UiApp { get; set; }
        internal UIDocument UiDoc { get; set; }
        internal Document Doc { get; set; }
        /// <summary>
        /// Indexing with a name that is not present throws KeyNotFoundException, so a lookup from
        /// user input needs TryGetValue or ContainsKey.
        /// </summary>
        internal Dictionary<string, StairsType> StairsTypes { get; set; }
        internal Dictionary<string, Level> Levels { get; set; }
        internal Dictionary<string, RailingType> RailingTypes { get; set; }
        internal bool IsRightAC { get; set; }
        /// <summary>
        /// Both points start null until assigned.
        /// </summary>
        internal XYZ uiPtA { get; set; }
        internal XYZ uiPtC { get; set; }

        #region 项目基本参数
        //踏步类型、顶、底层
        internal StairsType SelectStairsType { get; set; }
        /// <summary>
        /// Top and bottom levels are set independently, with no ordering kept between them here.
        /// </summary>
        internal Level SelectBottomLevel { get; set; }
        internal Level SelectTopLevel { get; set; }
        //顶底偏移
        internal double BottomOffset { get; set; }
        internal double TopOffset { get; set; }
        #endregion

        #region 楼梯前前休息平台参数
        //是否相同步高
        internal bool NotSameSteepHeight { get; set; }
        //休息平台到起始踏步距离
        internal double LandDisToBottom { get; set; }
        //踏步高度
        internal double stepHeight1 { get; set; }
        internal double stepHeight2 { get; set; }
        //井口宽度
        internal double WellWidth { get; set; }
        //休息平台宽度
        internal double LandingWidth { get; set; }
        //楼板类型
        internal FloorType StairFloorType { get; set; }
        //踏面深度
        internal double StepDeep { get; set; }
        /// <summary>
        /// Step counts default to zero until set.
        /// </summary>
        internal int FirstStepNum { get; set; }
        internal int SecondStepNum { get; set; }
        //前宽前梯段踏步宽度
        internal double FirstStepWidth { get; set; }
        internal double SecondStepWidth { get; set; }
        //梯段之间距离
        internal double FirstSecondDis { get; set; }
        #endregion

        #region 栏杆
        //是否创建所选栏杆类型
        internal bool RailingOutside { get; set; }
        internal bool RailingInside { get; set; }
        //栏杆类型
        internal RailingType SelectRailingType { get; set; }
        //栏杆扶手类型
        internal TopRailType TopRailingType { get; set; }
        //栏杆高度
        internal double TopRailHeight { get; set; }
        #endregion
        #region 梁设置
        /// <summary>
        /// First, second and side beams repeat one pattern: a create flag, a symbol, and a SetSize
        /// flag with separate B and H values.
        /// </summary>
        internal bool FirstBeamCreate { get; set; }
        internal double FirstBeamDis { get; set; }
        internal FamilySymbol FirstBeamSymbol { get; set; }
        internal bool FirstBeamAtSt { get; set; }
        //设置尺寸
        internal bool FirstBeamSetSize { get; set; }
        internal double FirstBeamB { get; set; }
        internal double FirstBeamH { get; set; }

        internal bool SecondBeamCreate { get; set; }
        internal bool SecondBeamAtEd { get; set; }
        internal double SecondBeamDis { get; set; }
        internal FamilySymbol SecondBeamSymbol { get; set; }
        //设置尺寸
        internal bool SecondBeamSetSize { get; set; }
        internal double SecondBeamB { get; set; }
        internal double SecondBeamH { get; set; }

        internal bool SidedBeamCreate { get; set; }
        internal FamilySymbol SideBeamSymbol { get; set; }
        //设置尺寸
        internal bool SideBeamSetSize { get; set; }
        internal double SideBeamB { get; set; }
        internal double SideBeamH { get; set; }
        #endregion

        #region 柱设置
        /// <summary>
        /// The alignment is stored as a plain int, and this class defines no meaning for its
        /// values.
        /// </summary>
        internal int FirstColumnAlignWay { get; set; }
        internal bool FirstColumnCreate { get; set; }
        internal FamilySymbol FirstColumnSymbol { get; set; }
        //设置尺寸
        internal bool FirstColumnSetSize { get; set; }
        internal double FirstColumnB { get; set; }
        internal double FirstColumnH { get; set; }

        internal int SecondColumnAlignWay { get; set; }
        internal bool SecondColumnCreate { get; set; }
        internal FamilySymbol SecondColumnSymbol { get; set; }
        //设置尺寸
        internal bool SecondColumnSetSize { get; set; }
        internal double SecondColumnB { get; set; }
        internal double SecondColumnH { get; set; }
        #endregion

        /// <summary>
        /// Storing the event handler, form and event here keeps them reachable for as long as this
        /// instance is.
        /// </summary>
        internal StairsExternalEvent StairsExternalEvent { get; set; }
        internal FormTwoRun FormTwoRun { get; set; }
        internal MeasureType MeasureType { get; set; }
        //窗口交互类
        internal UiInteroperateMLData uiInteroperateMLData { get; set; }
        internal ExternalEvent ExternalEvent { get; set; }
        internal Dictionary<string, FamilySymbol> BeamSymbolDic { get; set; }
        internal Dictionary<string, FamilySymbol> ColumnSymbolDic { get; set; }
        internal Dictionary<string, TopRailType> TopRailTypeDic { get; set; }
        internal Dictionary<string, FloorType> FloorTypeDic { get; set; }
        /// <summary>
        /// False by default.
        /// </summary>
        internal bool IsLoadFirst { get; set; }
    }
}
