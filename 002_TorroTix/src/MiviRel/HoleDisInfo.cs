/*
 * Plain data holder for one hole's clearance check: it pairs a HoleInfo with the list of nearby
 * elements and, for each of the four sides, keeps whether something was found, whether that side
 * conforms, and the measured distance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using PartialCut;

namespace MiviRel
{
    public class HoleDisInfo
    {
        public bool HasFoundLeft { get; set; }
        public bool HasFoundRight { get; set; }
        public bool HasFoundBottom { get; set; }
        public bool HasFoundTop { get; set; }
        public bool IsConformLeft { get; set; }
        public bool IsConformRight { get; set; }
        public bool IsConformBottom { get; set; }
        public bool IsConformTop { get; set; }
        public double DisToRight { get; set; }
        public double DisToLeft { get; set; }
        public double DisToTop { get; set; }
        public double DisToBottom { get; set; }
        public List<Element> NearHoleList { get; set; }
        public HoleInfo HoleInfo { get; set; }
    }
}
