using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace BriroDorRevitDWG
{
    /// <summary>
    /// 模型中的标高、风管系统类型与风管类型。
    /// </summary>
    public static class BriroDorRevitLibrary
    {
        /// <summary>
        /// 全部标高，按标高高度排序。
        /// </summary>
        public static List<Level> GetAllLevel(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(lv => lv.Elevation).ToList();
        }

        public static List<MechanicalSystemType> GetAllDuctSystemType(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(MechanicalSystemType)).Cast<MechanicalSystemType>().ToList();
        }

        public static List<DuctType> GetAllDuctType(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(DuctType)).Cast<DuctType>().ToList();
        }
    }

    /// <summary>
    /// 插件名与本机配置目录（以目录分隔符结尾）。
    /// </summary>
    public class AddinConfig
    {
        public static AddinConfig instance = new AddinConfig();

        public string AddinName = "BRIRODOR";

        public string LocalAPPCfgPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIRODOR") + Path.DirectorySeparatorChar;
    }
}
