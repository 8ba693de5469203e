using Autodesk.Revit.DB;
using NetHEightAnalysis2016;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// The hard clash check: elements of the checked categories and types of one document whose
    /// geometry meets that of the other's, within the level range.
    /// </summary>
    partial class BLLHardClashDetection
    {
        /// <summary>
        /// 硬碰撞结果
        /// </summary>
        public List<CrashInfo> listHardClashDetections { get; set; } = new List<CrashInfo>();
        /// <summary>
        /// 硬碰撞结果的文本形式
        /// </summary>
        public List<CrashJsonInfo> ListHardresults { get; set; } = new List<CrashJsonInfo>();
        /// <summary>
        /// 硬碰撞数量
        /// </summary>
        public int Hardcount { get; set; }

        public BLLHardClashDetection(UIClashForm uiform)
        {
            this.uiform = uiform;
        }

        /// <summary>
        /// Checks every checked element of checkDoc against every checked element of detectDoc and
        /// writes the clashes into result. Each pair is counted in Repeat under its ids; with
        /// ifRepeat a pair already there (also the same pair the other way round) is counted
        /// again but not reported again. noSelect takes every type of the category lists, ticked
        /// or not. A level combo with no selection leaves that end of the range open.
        /// </summary>
        public void HardclashDetect(ref Dictionary<string, long> Repeat, BLLHardClashDetection result, bool ifRepeat, bool ifRef, Document checkDoc, Document detectDoc, TreeView treeViewCheck, TreeView treeViewDetect, List<CateType> checkCateTypes, List<CateType> detectCateTypes, ComboBox comboBoxTop, ComboBox comboBoxBottom, bool noSelect)
        {
            result.catetypesCheck = checkCateTypes;
            result.catetypesDetect = detectCateTypes;
            result.ifRef = ifRef;
            double bottom = LevelElevation(comboBoxBottom, double.MinValue);
            double top = LevelElevation(comboBoxTop, double.MaxValue);
            List<Element> checks = CheckedElements(checkDoc, treeViewCheck, checkCateTypes, noSelect).Where(e => InRange(e, bottom, top)).ToList();
            List<Element> detects = CheckedElements(detectDoc, treeViewDetect, detectCateTypes, noSelect).Where(e => InRange(e, bottom, top)).ToList();
            result.checkIds = checks.Select(e => e.Id).ToList();
            result.detectIds = detects.Select(e => e.Id).ToList();
            foreach (Element check in checks)
            {
                BoundingBoxXYZ cbox = check.get_BoundingBox(null);
                foreach (Element detect in detects)
                {
                    if (checkDoc == detectDoc && check.Id == detect.Id)
                        continue;
                    BoundingBoxXYZ dbox = detect.get_BoundingBox(null);
                    if (!new Outline(cbox.Min, cbox.Max).Intersects(new Outline(dbox.Min, dbox.Max), 0))
                        continue;
                    string key = PairKey(check, detect);
                    if (Repeat.ContainsKey(key))
                    {
                        Repeat[key]++;
                        if (ifRepeat)
                            continue;
                    }
                    else
                    {
                        Repeat[key] = 1;
                    }
                    XYZ min = new XYZ(Math.Max(cbox.Min.X, dbox.Min.X), Math.Max(cbox.Min.Y, dbox.Min.Y), Math.Max(cbox.Min.Z, dbox.Min.Z));
                    XYZ max = new XYZ(Math.Min(cbox.Max.X, dbox.Max.X), Math.Min(cbox.Max.Y, dbox.Max.Y), Math.Min(cbox.Max.Z, dbox.Max.Z));
                    CrashInfo info = NewCrashInfo(check, detect, (min + max) / 2, "硬碰撞", 0);
                    result.listHardClashDetections.Add(info);
                    result.ListHardresults.Add(ToJson(info));
                }
            }
            result.Hardcount = result.listHardClashDetections.Count;
            DTL.HardCrashInfos = result.listHardClashDetections;
            DTL.checkDoc = checkDoc;
            DTL.detectDoc = detectDoc;
            DTL.checkIds = result.checkIds;
            DTL.detectIds = result.detectIds;
        }

        /// <summary>
        /// The elevation of the level chosen in the combo (found in DTL.mapNametoLevel), else the
        /// given open end.
        /// </summary>
        internal static double LevelElevation(ComboBox comboBox, double open)
        {
            string name = comboBox.SelectedItem as string;
            if (name == null || DTL.mapNametoLevel == null || !DTL.mapNametoLevel.ContainsKey(name))
                return open;
            return DTL.mapNametoLevel[name].Elevation;
        }

        /// <summary>
        /// The element's box reaches into the range bottom..top.
        /// </summary>
        internal static bool InRange(Element e, double bottom, double top)
        {
            BoundingBoxXYZ box = e.get_BoundingBox(null);
            return box.Max.Z >= bottom && box.Min.Z <= top;
        }

        /// <summary>
        /// The model elements of the document whose category and type are in the category lists and
        /// ticked in the tree (root node: category, child node: type); with noSelect, ticked or
        /// not.
        /// </summary>
        internal static List<Element> CheckedElements(Document doc, TreeView treeView, List<CateType> cateTypes, bool noSelect)
        {
            BLLGetElements getelements = new BLLGetElements();
            IList<BLLGetElements.CateTypeName> names = getelements.GetFamilyTypeNames(doc);
            return getelements.GetElements(doc, names).Where(e =>
            {
                string typeName = BLLGetElements.TypeNameOf(e);
                if (!cateTypes.Any(c => c.categoryName == e.Category.Name && c.typeColletionNames.Contains(typeName)))
                    return false;
                if (noSelect)
                    return true;
                return treeView.Nodes.Cast<TreeNode>().Any(n => n.Text == e.Category.Name
                    && n.Nodes.Cast<TreeNode>().Any(t => t.Text == typeName && t.Checked));
            }).ToList();
        }

        /// <summary>
        /// One key for a pair, whichever side each element is on.
        /// </summary>
        internal static string PairKey(Element a, Element b)
        {
            string ka = a.Document.Title + ":" + a.Id.IntegerValue;
            string kb = b.Document.Title + ":" + b.Id.IntegerValue;
            return string.CompareOrdinal(ka, kb) < 0 ? ka + "|" + kb : kb + "|" + ka;
        }

        /// <summary>
        /// A clash record: the two elements, the point, the level of the check document at or
        /// below the point, the nearest grid, the document names, the type and the value d.
        /// </summary>
        internal static CrashInfo NewCrashInfo(Element check, Element detect, XYZ point, string crashType, double d)
        {
            Document doc = check.Document;
            Level level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>()
                .Where(l => l.Elevation <= point.Z + 1e-9).OrderByDescending(l => l.Elevation).FirstOrDefault();
            Grid grid = new FilteredElementCollector(doc).OfClass(typeof(Grid)).Cast<Grid>()
                .OrderBy(g => g.Curve.Distance(new XYZ(point.X, point.Y, g.Curve.GetEndPoint(0).Z))).FirstOrDefault();
            CrashInfo info = new CrashInfo();
            info.cid = check.Id;
            info.ctype = check.Category.Name + ":" + BLLGetElements.TypeNameOf(check);
            info.did = detect.Id;
            info.dtype = detect.Category.Name + ":" + BLLGetElements.TypeNameOf(detect);
            info.point = point;
            info.level = level?.Name ?? "";
            info.grid = grid?.Name ?? "";
            info.cDocName = check.Document.Title;
            info.dDocName = detect.Document.Title;
            info.crashType = crashType;
            info.WTMS = info.ctype + " 与 " + info.dtype + " " + crashType;
            info.BZ = "";
            info.d = d;
            return info;
        }

        /// <summary>
        /// 碰撞详细信息的文本形式
        /// </summary>
        internal static CrashJsonInfo ToJson(CrashInfo info)
        {
            CrashJsonInfo json = new CrashJsonInfo();
            json.tag = info.tag;
            json.cid = info.cid.IntegerValue.ToString();
            json.did = info.did.IntegerValue.ToString();
            json.point = string.Format("({0:0.###}, {1:0.###}, {2:0.###})", info.point.X, info.point.Y, info.point.Z);
            json.level = info.level;
            json.grid = info.grid;
            json.cDocName = info.cDocName;
            json.dDocName = info.dDocName;
            json.crashType = info.crashType;
            json.ctype = info.ctype;
            json.dtype = info.dtype;
            json.WTMS = info.WTMS;
            json.BZ = info.BZ;
            json.location = info.level + " " + info.grid;
            json.d = info.d.ToString("0.##");
            return json;
        }
    }
}
