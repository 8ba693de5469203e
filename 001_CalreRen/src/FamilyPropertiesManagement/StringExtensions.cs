namespace BRIRODORExtensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text as a whole number; text that is no number reads 0.
        /// </summary>
        public static int AsInt32(this string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}
