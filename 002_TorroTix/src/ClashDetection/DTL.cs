using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SourceGrid;
using Autodesk.Revit.ApplicationServices;
using NetHEightAnalysis2016;

namespace ClashDetection
{
    /// <summary>
    /// Everything here except detectId is static. The state is shared by all commands in the
    /// session and stays until it is overwritten. Collections without an initializer stay null
    /// until some caller assigns them.
    /// </summary>
    internal class DTL
    {
        /// <summary>
        /// 保存初始模型的图形替换数据
        /// </summary>
        public static OverrideGraphicSettings oriOgs { get; set; }

        /// <summary>
        /// Like the other flags below, this starts false and only changes when a caller sets it.
        /// </summary>
        public static bool ifGL { get; set; } = false;//是否在关联图元时使用了Semaphore信号量，默认不使用

        public static bool ifHide { get; set; } = false;//是否使隔离的构件变得容易显示出来，默认不使用

        public static bool ifMemory { get; set; } = false;//运行程序时是否监测内存使用变化，默认不监测

        public static bool ifSelect { get; set; } = false;//是否使显示构件体素时默认选中构件体素

        /// <summary>
        /// This is null until assigned, so check it before enumerating.
        /// </summary>
        public static List<ElementId> selectElements { get; set; }

        /// <summary>
        /// point1 and point2 have no initializer and stay null until set.
        /// </summary>
        public static XYZ point1 { get; set; }

        public static XYZ point2 { get; set; }

        /// <summary>
        /// 运行中标记的使视图产生变化的算法运行一次
        /// </summary>
        public static bool ifViews { get; set; } = false;

        /// <summary>
        /// 根据族分类获取视图所有族实例
        /// </summary>
        public static List<Element> GetThingsOfCategoryNoType(BuiltInCategory builtInCategory, Document doc)
        {
            // The list stays null if the collector throws. Callers get null on failure and an
            // empty list when the category has no elements.
            List<Element> list = null;
            try {list = new FilteredElementCollector(doc).WherePasses(new ElementCategoryFilter(builtInCategory)).Cast<Element>().ToList<Element>();}
            catch { }
            if (list == null)return null;
            return list;
        }

        


        /// <summary>
        /// 视图默认颜色
        /// </summary>
        public static Color backColor { get; set; }
        /// <summary>
        /// 检测到碰撞数据的模型名称
        /// </summary>
        public static string docDetectFileName { get; set; }
        /// <summary>
        /// 参考碰撞模型的模型名称
        /// </summary>
        public static string docCheckFileName { get; set; }
        /// <summary>
        /// 用法向硬碰撞结果
        /// </summary>
        public static List<CrashInfo> HardCrashInfos{get;set;}
        /// <summary>
        /// 用距离软碰撞结果
        /// </summary>
        public static List<CrashInfo> SoftCrashInfos { get; set; }
        /// <summary>
        /// 平台控制参考模型视图二三维的
        /// </summary>
        public static bool cb1 { get; set; } = false;
        /// <summary>
        /// 平台控制参考模型视图隔离图元
        /// </summary>
        public static bool cb2 { get; set; } = false;
        /// <summary>
        /// 平台控制参考模型颜色视图替换
        /// </summary>
        public static bool cb3 { get; set; } = false;
        /// <summary>
        /// 平台控制参考模型采用四区轴网更改颜色
        /// </summary>
        public static bool cb4 { get; set; } = false;
        /// <summary>
        /// 平台控制参考模型采用分楼层轴网更改颜色
        /// </summary>
        public static bool cb5 { get; set; } = false;
        /// <summary>
        /// 平台控制参考模型是否道路部分
        /// </summary>
        public static bool cb6 { get; set; } = false;
        /// <summary>
        /// 平台控制碰撞模型视图二三维的
        /// </summary>
        public static bool cb7 { get; set; } = false;
        /// <summary>
        /// 平台控制碰撞模型视图隔离图元
        /// </summary>
        public static bool cb8 { get; set; } = false;
        /// <summary>
        /// 平台控制碰撞模型颜色视图替换
        /// </summary>
        public static bool cb9 { get; set; } = false;
        /// <summary>
        /// 平台控制碰撞模型采用四区轴网更改颜色
        /// </summary>
        public static bool cb10 { get; set; } = false;
        /// <summary>
        /// 平台控制碰撞模型采用分楼层轴网更改颜色
        /// </summary>
        public static bool cb11 { get; set; } = false;
        /// <summary>
        /// 操作grid时的行数
        /// </summary>
        public static int GridRow { get; set; }
        /// <summary>
        /// 是否自动吸附
        /// </summary>
        public static bool IfAutoCrash { get; set; } = false;


        /// <summary>
        /// 创建位置的图元Id
        /// </summary>
        public static List<ElementId> currentChangeIdList { get; set; }
        /// <summary>
        /// 接收创建位置的图元id
        /// </summary>
        public static ElementId changeId { get; set; }
        /// <summary>
        /// 选中图元的id
        /// </summary>
        public static List<ElementId> idList { get; set; }





        /// <summary>
        /// 是否绘制图元外包框
        /// </summary>
        public static bool ifBox { get; set; } = false;
        /// <summary>
        /// 是否导出结果报告
        /// </summary>
        public static bool ifExcel { get; set; } = false;
        /// <summary>
        /// 是否增加参考模型二三维视图
        /// </summary>
        public static bool ifRef { get; set; } = false;

        /// <summary>
        /// 参考模型图元id
        /// </summary>
        public static List<ElementId> checkIds { get; set; }
        /// <summary>
        /// 选择碰撞图元的id
        /// </summary>
        public static List<ElementId> detectIds { get; set; }

        /// <summary>
        /// 停止计时
        /// </summary>
        public static bool time1Stop { get; set; } = false;
        /// <summary>
        /// 停止计时
        /// </summary>
        public static bool timeStop { get; set; } = false;
        /// <summary>
        /// 程序运行完毕之后设为true检测到stop为true再放下一个
        /// </summary>
        public static bool stop { get; set; } = false;
        /// <summary>
        /// 用于碰撞检测Id
        /// </summary>
        public static ElementId fillPatternElemId { get; set; }
        /// <summary>
        /// 参考模型名称
        /// </summary>
        public static string checDocName { get; set; }
        /// <summary>
        /// 使用的碰撞模型的名称
        /// </summary>
        public static string detecDocname { get; set; }
        /// <summary>
        /// 碰撞模型Id
        /// </summary>
        public static ElementId _detectId { get; set; }
        /// <summary>
        /// 参考模型Id
        /// </summary>
        public static ElementId _checkId { get; set; }
        /// <summary>
        /// 检测碰撞的模型
        /// </summary>
        public static Document detectDoc { get; set; }
        /// <summary>
        /// 参考碰撞的模型
        /// </summary>
        public static Document checkDoc { get; set; }
        /// <summary>
        /// 软碰撞范围
        /// </summary>
        public static string softDetectRange { get; set; }
        /// <summary>
        /// 其余的模型
        /// </summary>
        public static List<Document> elseDocs { get; set; }
         /// <summary>
         /// 视图类型id
         /// </summary>
        public static ElementId viewTypeId { get; set; }
        /// <summary>
        /// 入口UiApplication
        /// </summary>
        public static UIApplication app { get; set; } = null;
        /// <summary>
        /// 视图3D
        /// </summary>
        public static View3D v3d { get; set; }
        /// <summary>
        /// 视图3D
        /// </summary>
        public static View3D v3d1 { get; set; }
        /// <summary>
        /// 参考碰撞数据模型名称集
        /// </summary>
        public static List<string> checkDocNames { get; set; } = new List<string>();
        /// <summary>
        /// 发现碰撞的模型名称集
        /// </summary>
        public static List<string> detectDocNames { get; set; } = new List<string>();
        /// <summary>
        /// 检测碰撞的id
        /// </summary>
        public static string checkId { get; set; }
        /// <summary>
        /// 被检测碰撞的id
        /// </summary>
        public string detectId { get; set; }
        /// <summary>
        /// 所有被关联模型
        /// </summary>
        public static List<Document> docs { get; set; }
        /// <summary>
        /// 被关联模型名称与对应模型
        /// </summary>
        public static Dictionary<string, LinkDocInfo> nameDocPairs { get; set; }
        /// <summary>
        /// 被关联模型类型对应连接实例Id
        /// </summary>
        public static Dictionary<string, ElementId> mapLinktypetoLinkInsIds { get; set; }
        /// <summary>
        /// 被关联模型中的楼层与名字对应关系
        /// </summary>
        public static Dictionary<string, Level> mapNametoLevel { get; set; }
        /// <summary>
        /// 参考碰撞模型与碰撞模型碰撞的Id集
        /// </summary>
        public static Dictionary<ElementId, ICollection<ElementId>> mapCheckstoDetects { get; set; }

        /// 碰撞结果点信息
        public static List<XYZ> ClashPoints { get; set; }
        /// <summary>
        /// ClashType, ClashLevels and ClashGrids have no initializer, like ClashPoints, and read as
        /// null until assigned.
        /// </summary>
        public static List<string> ClashType { get; set; }
        public static List<string> ClashLevels { get; set; }
        public static List<string> ClashGrids { get; set; }
        /// <summary>
        /// 参考碰撞模型Combobox选择的类型和名称
        /// </summary>
        public static List<CateType> CateTypesCheck { get; set; }
        /// <summary>
        /// 发现碰撞模型Combobox选择的类型和名称
        /// </summary>
        public static List<CateType> CateTypesDetect { get; set; }
        /// <summary>
        /// EidsCheck and EidsDetect are null until assigned.
        /// </summary>
        public static List<ElementId> EidsCheck { get; set; }
        public static List<ElementId> EidsDetect { get; set; }

        /// <summary>
        /// ColorEidsCheck and ColorEidsDetect are null until assigned.
        /// </summary>
        public static List<ElementId> ColorEidsCheck { get; set; }
        public static List<ElementId> ColorEidsDetect { get; set; }
        /// <summary>
        /// 记录一次检查是否勾选参考碰撞的连接模型
        /// </summary>
        public static bool IsCheckedlink { get; set; } = false;
        /// <summary>
        /// 记录一次检查是否勾选发现碰撞的连接模型
        /// </summary>
        public static bool IsDetectedlink { get; set; } = false;
        /// <summary>
        /// The three combobox and type strings below are null until set.
        /// </summary>
        public static string CheckedCombobox { get; set; }
        public static string DetectedCombobox { get; set; }
        public static string ClashDetectType { get; set; }
        /// <summary>
        /// top and bottom default to 0 until assigned.
        /// </summary>
        public static double top { get; set; }
        public static double bottom { get; set; }
        /// <summary>
        /// 入口UIDocument
        /// </summary>
        public static UIDocument uidoc { get; set; } = null;
        /// <summary>
        /// 显示硬碰撞的视图外部按钮
        /// </summary>
        public static ExternalEvent showhardview { get; set; } = null;
        /// <summary>
        /// 颜色标记软碰撞的外部按钮事件
        /// </summary>
        public static ExternalEvent softcolorevent { get; set; } = null;
        /// <summary>
        /// 硬碰撞结果对应的Grid系统
        /// </summary>
        public static SourceGrid.Grid hardgrid { get; set; }
        /// <summary>
        /// 软碰撞结果对应的Grid系统
        /// </summary>
        public static SourceGrid.Grid softgrid { get; set; }
        /// <summary>
        /// Grid中的特殊行
        /// </summary>
        public static int[] rows { get; set; }
        public static double d { get; set; }
        /// <summary>
        /// clashpoint is null until set.
        /// </summary>
        public static XYZ clashpoint { get; set; }
    }

}
