/*
 * Value type grouping Min, Max, Width, Height and AddLength doubles for a beam size.
 */
namespace BRABETRA
{
    public struct BeamSize
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double AddLength { get; set; }
    }
}
