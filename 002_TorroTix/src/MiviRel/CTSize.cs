/*
 * Plain record of seven assembly-visible settable properties, four double and three int, with no
 * logic or validation.
 */
namespace MiviRel
{
    // ReSharper disable once InconsistentNaming
    class CTSize
    {
        internal int DN { get; set; }
        internal double outDiame { get; set; }
        internal double innerDiame { get; set; }
        internal double L { get; set; }
        internal double Lv { get; set; }
        internal int SizeV { get; set; }
        internal int SizeH { get; set; }
    }
}
