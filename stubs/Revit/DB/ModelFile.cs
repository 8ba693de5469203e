// A stand-in for Revit's API, written for this project's callers: reads the plain JSON model that README.md describes.
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    internal static partial class ModelFile
    {
        public static Document Read(Application application, string path)
        {
            var json = JObject.Parse(File.ReadAllText(path));
            var document = new Document(application, Path.GetFullPath(path))
            {
                Title = (string)json["title"] ?? Path.GetFileNameWithoutExtension(path)
            };
            foreach (JObject item in json["elements"] ?? new JArray())
            {
                var element = Create(item);
                document.Add(element, (int)item["id"]);
                element.SetNameSilently((string)item["name"]);
                if (item["category"] != null)
                {
                    element.Category = Categories.Get((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)item["category"]));
                }
                if (item["level"] != null) element.LevelId = new ElementId((int)item["level"]);
                if (item["type"] != null) element.TypeIdValue = new ElementId((int)item["type"]);
                if (item["start"] != null) element.Location = new LocationCurve(element, Line.CreateBound(Point(item["start"]), Point(item["end"])));
                if (item["point"] != null) element.Location = new LocationPoint(element, Point(item["point"]));
                if (item["link"] != null) LoadLink(application, document, element, (string)item["link"]);
                foreach (var p in (item["parameters"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    object value = p.Value.Type == JTokenType.Integer ? (int)p.Value
                        : p.Value.Type == JTokenType.Float ? (double)p.Value : (string)p.Value;
                    element.AddParameter(p.Name, value);
                }
            }
            foreach (var element in document.AllElements.ToList())
            {
                Resolve(document, element);
            }
            ReadRoomsAndBindings(document, json);
            if (json["activeView"] != null)
            {
                document.ActiveView = document.GetElement(new ElementId((int)json["activeView"])) as View;
            }
            return document;
        }

        private static Element Create(JObject item)
        {
            switch ((string)item["class"])
            {
                case "Level": return new Level { Elevation = (double?)item["elevation"] ?? 0, Category = Categories.Get(BuiltInCategory.OST_Levels) };
                case "Grid": return new Grid { Category = Categories.Get(BuiltInCategory.OST_Grids) };
                // Every wall type read gets the family name "Basic Wall", whatever the file says,
                // whereas Revit also has curtain and stacked wall families.
                case "WallType": return new WallType { Width = (double?)item["width"] ?? 0, FamilyName = "Basic Wall" };
                case "Wall": return new Wall { Category = Categories.Get(BuiltInCategory.OST_Walls) };
                case "ViewPlan": return new ViewPlan { ViewType = ViewTypeOf(item, ViewType.FloorPlan), Category = Categories.Get(BuiltInCategory.OST_Views) };
                case "View3D": return new View3D { ViewType = ViewType.ThreeD, Category = Categories.Get(BuiltInCategory.OST_Views) };
                case "View": return new View { ViewType = ViewTypeOf(item, ViewType.Section), Category = Categories.Get(BuiltInCategory.OST_Views) };
                default:
                    // A class name that this assembly does not define still loads as a plain
                    // Element, keeping the file's id, name and parameters.
                    var type = typeof(Element).Assembly.GetType("Autodesk.Revit.DB." + (string)item["class"]) ?? typeof(Element);
                    return (Element)Activator.CreateInstance(type, true);
            }
        }

        private static ViewType ViewTypeOf(JObject item, ViewType fallback)
        {
            return item["viewType"] == null ? fallback : (ViewType)Enum.Parse(typeof(ViewType), (string)item["viewType"]);
        }

        /// <summary>Links what the file names by id: grid curves and wall types.</summary>
        private static void Resolve(Document document, Element element)
        {
            if (element is Grid grid && element.Location is LocationCurve lc)
            {
                grid.Curve = lc.Curve;
                grid.Location = null;
            }
            if (element is Wall wall && document.GetElement(wall.GetTypeId()) is WallType type)
            {
                wall.LoadType(type);
            }
        }

        private static XYZ Point(JToken token)
        {
            return new XYZ((double)token[0], (double)token[1], (double)token[2]);
        }
    }
}
