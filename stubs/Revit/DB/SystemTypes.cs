// A stand-in for Revit's API, written for this project's callers: duct and pipe system types with their abbreviation, classification, material and line style.
using System;

namespace Autodesk.Revit.DB
{
    public enum MEPSystemClassification { UndefinedSystemClassification, SupplyAir, ReturnAir, ExhaustAir, SupplyHydronic, ReturnHydronic, DomesticHotWater, DomesticColdWater, Sanitary, Vent, Storm, FireProtectWet, FireProtectDry, OtherPipe, OtherAir }

    /// <summary>The model file gives the values as the parameters "Abbreviation", "Classification" (a name of MEPSystemClassification), "MaterialId", "LinePatternId", "LineWeight" and "LineColor" ("R,G,B").</summary>
    public partial class MEPSystemType
    {
        public string Abbreviation
        {
            get => LookupParameter("Abbreviation")?.AsString() ?? "";
            set => SetText("Abbreviation", value);
        }

        public MEPSystemClassification SystemClassification
            => Enum.TryParse(LookupParameter("Classification")?.AsString(), out MEPSystemClassification c) ? c : MEPSystemClassification.UndefinedSystemClassification;

        public ElementId MaterialId => new ElementId(LookupParameter("MaterialId")?.AsInteger() ?? -1);
        public ElementId LinePatternId => new ElementId(LookupParameter("LinePatternId")?.AsInteger() ?? -1);

        public int LineWeight
        {
            get => LookupParameter("LineWeight")?.AsInteger() ?? -1;
            set { Document?.EnsureTransaction(); (LookupParameter("LineWeight") ?? AddParameter("LineWeight", 0)).Set(value); }
        }

        public Color LineColor
        {
            get
            {
                var parts = (LookupParameter("LineColor")?.AsString() ?? "").Split(',');
                return parts.Length == 3 ? new Color(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2])) : Color.InvalidColorValue;
            }
            set => SetText("LineColor", value.IsValid ? value.Red + "," + value.Green + "," + value.Blue : "");
        }

        private void SetText(string name, string value)
        {
            Document?.EnsureTransaction();
            (LookupParameter(name) ?? AddParameter(name, "")).Set(value);
        }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class MechanicalSystemType : Autodesk.Revit.DB.MEPSystemType { }
}
