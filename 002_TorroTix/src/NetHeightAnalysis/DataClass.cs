/*
 * Static properties hold state that the add-in's classes share. The grid's row double-click
 * handler switches selectmode around its zoom, the category tree's check handler sets selectlink,
 * and Writedata1 only stores Changeheight.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using JN = Newtonsoft.Json;
using Autodesk.Revit.UI;

namespace NetHeightAnalysis
{
     class DataClass
    {
        public static string Changeheight { get; set; }
        public static Dictionary<ElementId,string> MapEidToChange { get; set; }
        public static Selectmode selectmode { get; set; }
        public static SelectLink selectlink { get; set; }
        public static Dictionary<ElementId, List<EleInfo>> mapIdToElementIds { get; set; }
        public static void Writedata1(string changeheight)
        {
            Changeheight = changeheight;
        }
    }
}
