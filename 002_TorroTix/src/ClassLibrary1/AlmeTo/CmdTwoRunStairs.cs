using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace ClassLibrary1.AlmeTo
{
    /// <summary>
    /// 双跑楼梯：收集楼梯、标高、栏杆、扶手、楼板、梁柱类型，打开双跑楼梯窗口（非模态，经外部事件创建）
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdTwoRunStairs : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            TwoRunData data = CreateData(commandData);
            data.FormTwoRun = new FormTwoRun(data);
            data.FormTwoRun.Show();
            return Result.Succeeded;
        }

        /// <summary>
        /// 界面所需的类型与外部事件
        /// </summary>
        public static TwoRunData CreateData(ExternalCommandData commandData)
        {
            TwoRunData data = new TwoRunData();
            data.CommandData = commandData;
            data.UiApp = commandData.Application;
            data.UiDoc = data.UiApp.ActiveUIDocument;
            data.Doc = data.UiDoc.Document;
            data.StairsTypes = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(StairsType)).Cast<StairsType>(), e => e.Name);
            data.Levels = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation), e => e.Name);
            data.RailingTypes = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(RailingType)).Cast<RailingType>(), e => e.Name);
            data.TopRailTypeDic = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(TopRailType)).Cast<TopRailType>(), e => e.Name);
            data.FloorTypeDic = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(FloorType)).Cast<FloorType>(), e => e.Name);
            data.BeamSymbolDic = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralFraming).Cast<FamilySymbol>(), e => e.FamilyName + ":" + e.Name);
            data.ColumnSymbolDic = ToDic(new FilteredElementCollector(data.Doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_StructuralColumns).Cast<FamilySymbol>(), e => e.FamilyName + ":" + e.Name);
            data.StairsIds = new List<ElementId>();
            data.RecordDic = new Dictionary<string, string>();
            data.StairsExternalEvent = new StairsExternalEvent(data);
            data.ExternalEvent = ExternalEvent.Create(data.StairsExternalEvent);
            return data;
        }

        private static Dictionary<string, T> ToDic<T>(IEnumerable<T> items, System.Func<T, string> key)
        {
            Dictionary<string, T> dic = new Dictionary<string, T>();
            foreach (T item in items)
            {
                if (!dic.ContainsKey(key(item)))
                    dic.Add(key(item), item);
            }
            return dic;
        }
    }
}
