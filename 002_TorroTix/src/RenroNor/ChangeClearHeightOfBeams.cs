using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;

namespace RenroNor
{
    /// <summary>
    /// Writes the clear heights into the elements' parameter.
    /// </summary>
    public static class ChangeClearHeightOfBeams
    {
        /// <summary>
        /// Writes each element's clear height into the parameter: the user's spreadsheet value (mm) for its id when
        /// there is one, else the computed one. A text parameter gets the height in mm, then, as chosen, the section
        /// size from the type name (" 300x600"), the top elevation (" (3.250m)") and the bottom elevation; a number
        /// parameter gets the height in feet. Heights below a positive limit height (mm) are reported as BTS
        /// messages, elements with no height as BES messages, elements whose parameter cannot be written go to the
        /// error log. levelsMessage counts the written elements per level.
        /// </summary>
        public static void ChangeParametersValues_do(Document doc, IList<ElementId> ids, Dictionary<int, double> heights, string parameterName,
            List<ExcelInfo> userInfo, bool isSize, bool isElevation, bool isBottomElevation, double limitHeight, out IList<string> levelsMessage)
        {
            if (App.dialog == null) App.dialog = new FeedBackMessages();
            if (App.log == null) App.log = new ErrorLog();
            Dictionary<string, int> perLevel = new Dictionary<string, int>();
            foreach (ElementId id in ids)
            {
                Element e = doc.GetElement(id);
                if (e == null)
                {
                    continue;
                }
                ExcelInfo row = userInfo?.FirstOrDefault(r => r.ID == id.IntegerValue.ToString());
                double mm;
                if (row != null && double.TryParse(row.BCH, out mm))
                {
                }
                else if (heights.TryGetValue(id.IntegerValue, out double feet))
                {
                    mm = Math.Round(feet * 304.8);
                }
                else
                {
                    App.dialog.BESBuilders.Add(new BESMessageBuilder(id, "找不到梁下的结构，无法计算净高"));
                    continue;
                }
                Parameter p = e.LookupParameter(parameterName);
                if (p == null || p.IsReadOnly)
                {
                    App.log.Di[id.IntegerValue] = e;
                    continue;
                }
                if (p.StorageType == StorageType.Double)
                {
                    p.Set(mm / 304.8);
                }
                else
                {
                    BoundingBoxXYZ box = e.get_BoundingBox(null);
                    string text = mm.ToString("0");
                    Match size = Regex.Match(doc.GetElement(e.GetTypeId())?.Name ?? "", @"\d+[xX]\d+");
                    if (isSize && size.Success) text += " " + size.Value;
                    if (isElevation && box != null) text += " (" + (box.Max.Z * 0.3048).ToString("0.000") + "m)";
                    if (isBottomElevation && box != null) text += " (" + (box.Min.Z * 0.3048).ToString("0.000") + "m)";
                    p.Set(text);
                }
                if (limitHeight > 0 && mm < limitHeight)
                {
                    App.dialog.BTSBuilders.Add(new BTSMessageBuilder(id, "净高 " + mm + " 低于限制高度 " + limitHeight));
                }
                string level = (doc.GetElement(e.LevelId) as Level)?.Name ?? "";
                perLevel[level] = perLevel.TryGetValue(level, out int n) ? n + 1 : 1;
            }
            levelsMessage = perLevel.Select(kv => kv.Key + ": " + kv.Value).ToList();
        }
    }
}
