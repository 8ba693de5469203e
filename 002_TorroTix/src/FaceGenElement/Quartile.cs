namespace FaceGenElement
{
    /// <summary> 象限: 由角度给出 </summary>
    internal class Quartile
    {
        public Quartile(double angle)
        {
            Angle = angle;
        }

        /// <summary> 角度 </summary>
        public double Angle { get; }
    }
}
