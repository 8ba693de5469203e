using Autodesk.Revit.DB;

namespace CalreRen.Common
{
    /// <summary>
    /// Helpers of the dimension redraw: text note placement and a vector test.
    /// </summary>
    public static class AdditionalMethods
    {
        /// <summary>
        /// Moves the note back along its base direction by half its width on the sheet (scaled to
        /// the view), so that the text is centred on the point where it was created.
        /// </summary>
        public static void OffsetToCenter(Document doc, TextNote textNote)
        {
            View view = doc.GetElement(textNote.OwnerViewId) as View ?? doc.ActiveView;
            double halfWidth = textNote.Width * view.Scale / 2.0;
            textNote.Coord = textNote.Coord.Subtract(textNote.BaseDirection.Normalize().Multiply(halfWidth));
        }

        /// <summary>
        /// True when the two vectors point along one line, either way.
        /// </summary>
        public static bool IsParallelTo(this XYZ vector, XYZ other)
        {
            return vector.Normalize().CrossProduct(other.Normalize()).IsZeroLength();
        }
    }
}
