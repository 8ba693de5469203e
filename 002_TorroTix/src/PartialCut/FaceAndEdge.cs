using Autodesk.Revit.DB;

namespace PartialCut
{
    /// <summary>
    /// Face and edge display in a view: a face is shown in a colour by overriding its element's
    /// surface pattern colour in that view.
    /// </summary>
    public class FaceAndEdge
    {
        private readonly Document doc;

        public FaceAndEdge(Document doc)
        {
            this.doc = doc;
        }

        public void AddFaceStyle(Face face, Color color, ElementId viewId)
        {
            View view = (View)doc.GetElement(viewId);
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            ogs.SetSurfaceForegroundPatternColor(color);
            view.SetElementOverrides(face.Reference.ElementId, ogs);
        }
    }
}
