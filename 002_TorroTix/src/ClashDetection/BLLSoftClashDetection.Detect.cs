using Autodesk.Revit.DB;
using NetHEightAnalysis2016;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// The soft clash check: elements of the checked categories and types of one document that come
    /// within the distance d of those of the other.
    /// </summary>
    partial class BLLSoftClashDetection
    {
        /// <summary>
        /// 在间距内的被检测图元
        /// </summary>
        public List<Element> spatialElements { get; set; } = new List<Element>();
        /// <summary>
        /// 软碰撞结果
        /// </summary>
        public List<CrashInfo> listSoftClashDetections { get; set; } = new List<CrashInfo>();
        /// <summary>
        /// 软碰撞结果的文本形式
        /// </summary>
        public List<CrashJsonInfo> spatialresults { get; set; } = new List<CrashJsonInfo>();
        /// <summary>
        /// 软碰撞数量
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Takes the distance from the form's soft clash box (mm) as d (feet); a box that is no
        /// number gives 0.
        /// </summary>
        public BLLSoftClashDetection(UIClashForm uiform)
        {
            this.uiform = uiform;
            double mm;
            double.TryParse(uiform.softclashbox.Text, out mm);
            this.d = mm / 304.8;
            DTL.softDetectRange = uiform.softclashbox.Text;
            DTL.d = this.d;
        }

        /// <summary>
        /// Checks every ticked element of checkDoc against every ticked element of detectDoc and
        /// writes into result each pair whose boxes are apart but no further than result.d (boxes that
        /// meet are the hard check's), each pair once; d of a record is that distance in mm.
        /// </summary>
        public void SoftclashDetect(BLLSoftClashDetection result, Document checkDoc, Document detectDoc, TreeView treeViewCheck, TreeView treeViewDetect, List<CateType> checkCateTypes, List<CateType> detectCateTypes)
        {
            result.catetypesCheck = checkCateTypes;
            result.catetypesDetect = detectCateTypes;
            List<Element> checks = BLLHardClashDetection.CheckedElements(checkDoc, treeViewCheck, checkCateTypes, false);
            List<Element> detects = BLLHardClashDetection.CheckedElements(detectDoc, treeViewDetect, detectCateTypes, false);
            result.checkIds = checks.Select(e => e.Id).ToList();
            result.detectIds = detects.Select(e => e.Id).ToList();
            HashSet<string> pairs = new HashSet<string>();
            foreach (Element check in checks)
            {
                BoundingBoxXYZ cbox = check.get_BoundingBox(null);
                foreach (Element detect in detects)
                {
                    if (checkDoc == detectDoc && check.Id == detect.Id)
                        continue;
                    BoundingBoxXYZ dbox = detect.get_BoundingBox(null);
                    double dx = Math.Max(0, Math.Max(cbox.Min.X - dbox.Max.X, dbox.Min.X - cbox.Max.X));
                    double dy = Math.Max(0, Math.Max(cbox.Min.Y - dbox.Max.Y, dbox.Min.Y - cbox.Max.Y));
                    double dz = Math.Max(0, Math.Max(cbox.Min.Z - dbox.Max.Z, dbox.Min.Z - cbox.Max.Z));
                    double gap = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                    if (gap == 0 || gap > result.d || !pairs.Add(BLLHardClashDetection.PairKey(check, detect)))
                        continue;
                    XYZ point = ((cbox.Min + cbox.Max) / 2 + (dbox.Min + dbox.Max) / 2) / 2;
                    CrashInfo info = BLLHardClashDetection.NewCrashInfo(check, detect, point, "软碰撞", Math.Round(gap * 304.8, 2));
                    if (!result.spatialElements.Contains(detect))
                        result.spatialElements.Add(detect);
                    result.listSoftClashDetections.Add(info);
                    result.spatialresults.Add(BLLHardClashDetection.ToJson(info));
                }
            }
            result.Count = result.listSoftClashDetections.Count;
            DTL.SoftCrashInfos = result.listSoftClashDetections;
            DTL.checkDoc = checkDoc;
            DTL.detectDoc = detectDoc;
        }
    }
}
