// A stand-in for Revit's API, written for this project's callers: the curves of an imported or linked CAD drawing, by layer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class GeometryObject
    {
        /// <summary>The graphics style (for CAD geometry: the layer) of this object.</summary>
        public ElementId GraphicsStyleId { get; internal set; } = ElementId.InvalidElementId;
    }

    public partial class GeometryInstance
    {
        /// <summary>The symbol geometry placed by the instance's transform.</summary>
        public GeometryElement GetInstanceGeometry()
        {
            return new GeometryElement(GetSymbolGeometry().OfType<Curve>().Select(c =>
            {
                var t = c.CreateTransformed(Transform);
                t.GraphicsStyleId = c.GraphicsStyleId;
                return (GeometryObject)t;
            }));
        }
    }

    public partial class ImportInstance
    {
        /// <summary>
        /// The drawing's geometry: one GeometryInstance (placed at the instance's point) holding the
        /// drawing's lines. The model file gives them in the string parameter "Curves":
        /// "layer:x,y,z;x,y,z|layer:x,y,z;x,y,z|...". Each layer is a GraphicsStyle of the document
        /// whose GraphicsStyleCategory carries the layer name.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var curves = new List<GeometryObject>();
            var text = LookupParameter("Curves")?.AsString() ?? "";
            foreach (var item in text.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = item.LastIndexOf(':');
                var points = item.Substring(colon + 1).Split(';').Select(ParsePoint).ToList();
                var line = Line.CreateBound(points[0], points[1]);
                line.GraphicsStyleId = LayerStyle(item.Substring(0, colon)).Id;
                curves.Add(line);
            }
            var transform = Location is LocationPoint lp ? Transform.CreateTranslation(lp.Point) : Transform.Identity;
            return new GeometryElement(new GeometryObject[] { new GeometryInstance(new GeometryElement(curves), transform) });
        }

        private GraphicsStyle LayerStyle(string layer)
        {
            var style = Document.AllElements.OfType<GraphicsStyle>().FirstOrDefault(s => s.GraphicsStyleCategory?.Name == layer);
            if (style == null)
            {
                style = new GraphicsStyle { GraphicsStyleCategory = new Category(BuiltInCategory.INVALID, layer) };
                Document.Add(style, Document.AllElements.Max(e => e.Id.IntegerValue) + 1);
                style.SetNameSilently(layer);
            }
            return style;
        }

        private static XYZ ParsePoint(string text)
        {
            var v = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v.Length > 2 ? v[2] : 0);
        }
    }
}
