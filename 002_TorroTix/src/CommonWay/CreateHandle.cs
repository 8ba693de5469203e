/*
 * Declares data holders and one document query used by other code. HostRvtInfo keeps an element
 * id, a transform and an id list in static fields, so every reader in the loaded add-in sees one
 * shared copy until someone overwrites it. CreateHandle.CheckFamily asks a Revit document whether
 * named families are loaded. The five *Infor classes only get and set values, with no logic or
 * validation, so each value stays at its default (0, false or null) until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;
using Application = Autodesk.Revit.Creation.Application;
using Autodesk.Revit.UI.Events;
using Newtonsoft.Json;
using Document = Autodesk.Revit.DB.Document;
using Autodesk.Revit.DB.Structure;
using System.Security.Policy;
using File = System.IO.File;
using DuctInfor = CommonWay.DuctInfor;
using CalreRen;
using Environment = System.Environment;
using MessageBox = System.Windows.Forms.MessageBox;

namespace CommonWay
{
    /// <summary>
    /// 存储载体模型的文档信息与变换，用于管线的计算
    /// </summary>
    class HostRvtInfo
    {
        /// <summary>
        /// Static, so it keeps its last value across commands for as long as the assembly stays
        /// loaded; it is null until first assigned.
        /// </summary>
        public static ElementId hostDocId;
        /// <summary>
        /// Null until assigned, so readers must set it before using it in any geometry calculation.
        /// </summary>
        public static Transform hostTransform;

        /// <summary>
        /// Created once with the type and never replaced here, so every caller adds to and clears
        /// the same list, and entries from an earlier run stay until removed.
        /// </summary>
        public static List<ElementId> hostIdList = new List<ElementId>();
    }

    /// <summary>
    /// 开槽模块
    /// </summary>
    public class CreateHandle
    {
        /// <summary>
        /// Null until a caller assigns it; nothing shown here sets it.
        /// </summary>
        public FormHole form;

        /// <summary>
        /// 检查文档中是否已载入所需的族：任一名称的族已载入即为真
        /// </summary>
        public bool CheckFamily(Document doc, params string[] familyNames)
        {
            // Scans every Family element in doc and stops at the first whose Name exactly equals
            // one of familyNames, with case-sensitive string equality. For example,
            // CheckFamily(doc, "A", "B") is true when only B is loaded, and a call with no names
            // always returns false.
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Any(f => familyNames.Contains(f.Name));
        }
    }

    /// <summary>
    /// 选择链接
    /// </summary>
    public class SelectLinkDoc
    {
        /// <summary>
        /// Stays null until a caller stores the chosen link document's name.
        /// </summary>
        public string linkDocName = null;
        public FormHole form;
    }

    /// <summary>
    /// 这个类为选择实例时起限制
    /// </summary>
    public partial class SelectFilter : ISelectionFilter
    {
        public HostType hostType;
        private Document linkDoc;
    }


    class CreateHole
    {
    }

    /// <summary>
    /// 风管信息
    /// </summary>
    internal class DuctInfor
    {
        /// <summary>
        /// Every flag defaults to false and every size to 0, so a DuctInfor that was never filled
        /// describes a zero-sized duct with no casing and no hole.
        /// </summary>
        internal bool SizeMode { get; set; }
        internal double height { get; set; }
        internal double width { get; set; }
        internal double diameter { get; set; }
        internal double offset { get; set; }
        internal double insulationOffset { get; set; }
        internal double ductCasingDistance { get; set; }
        internal double ductCasingThick { get; set; }
        internal bool ductHasCasing { get; set; }
        internal bool ductHasHole { get; set; }
        internal bool ductArcRectangleHole { get; set; }
    }

    /// <summary>
    /// 桥架信息
    /// </summary>
    internal class CabletrayInfor
    {
        /// <summary>
        /// Like the duct holder, every flag starts as false and every size as 0 until a caller
        /// fills them.
        /// </summary>
        internal bool SizeMode { get; set; }
        internal double height { get; set; }
        internal double width { get; set; }
        internal double offset { get; set; }
        internal double trayCasingDistance { get; set; }
        internal double trayCasingThick { get; set; }
        internal bool trayHasCasing { get; set; }
        internal bool trayHasHole { get; set; }
        internal bool IsRoundHole { get; set; }
        internal bool BreakCT { get; set; }

    }

    /// <summary>
    /// 管道信息
    /// </summary>
    internal class PipeInfor
    {
        internal int pipeCasingWay { get; set; }
        /// <summary>
        /// Null until assigned, so callers must set it before enumerating.
        /// </summary>
        internal IList<PipeDiameter> pipeCasingList { get; set; }
        internal bool pipeCasingInflexOrSoft { get; set; }
        internal int setPipeDN { get; set; }
        internal int upperLevel { get; set; }
        internal double offset { get; set; }
        internal double specifiedDiameter { get; set; }
        internal double addWidth { get; set; }
        internal double addHeight { get; set; }
        internal double pipeCasingDistance { get; set; }
        internal double pipeCasingOutWallLenth { get; set; }
        internal double pipeCasingThick { get; set; }

        internal bool pipeHasCasing { get; set; }
        internal bool pipeHasHole { get; set; }
    }

    /// <summary>
    /// 电气线管信息
    /// </summary>
    internal class ConduitInfor
    {
        /// <summary>
        /// Like the duct holder, every flag starts as false and every size as 0 until a caller
        /// fills them.
        /// </summary>
        internal bool SizeMode { get; set; }
        internal double height { get; set; }
        internal double width { get; set; }
        internal double diameter { get; set; }
        internal double offset { get; set; }
        internal double conduitCasingDistance { get; set; }
        internal double conduitCasingThick { get; set; }
        internal bool conduitHasCasing { get; set; }
        internal bool conduitHasHole { get; set; }
        internal bool conduitArcRectangleHole { get; set; }
    }

    /// <summary>
    /// 机械设备信息
    /// </summary>
    internal class MachineInfor
    {
        /// <summary>
        /// Like the duct holder, every flag starts as false and every size as 0 until a caller
        /// fills them.
        /// </summary>
        internal bool SizeMode { get; set; }
        internal double height { get; set; }
        internal double width { get; set; }
        internal double angle { get; set; }
        internal double offset { get; set; }
        internal double MachineCasingDistance { get; set; }
        internal double MachineCasingThick { get; set; }
        internal bool MachineHasCasing { get; set; }
        internal bool IsInteger { get; set; }
        internal bool IsRoundHole { get; set; }
    }
}
