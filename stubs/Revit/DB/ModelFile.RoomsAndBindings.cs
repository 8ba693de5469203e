// A stand-in for Revit's API, written for this project's callers: rooms with their boundary and parameter bindings in the JSON model.
using System;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    internal static partial class ModelFile
    {
        /// <summary>
        /// A room's "boundary" (its corners in order) closes into its outer loop. Each of "parameterBindings"
        /// binds a parameter "name" to its "categories", for instances or, with "type": true, for types; a
        /// SharedParameterElement of that name makes it a shared parameter.
        /// </summary>
        private static void ReadRoomsAndBindings(Document document, JObject json)
        {
            foreach (JObject item in json["elements"] ?? new JArray())
            {
                if (item["boundary"] == null || !(document.GetElement(new ElementId((int)item["id"])) is SpatialElement room)) continue;
                var corners = item["boundary"].Select(Point).ToList();
                room.BoundaryLoops.Add(corners.Select((p, i) => new BoundarySegment(Line.CreateBound(p, corners[(i + 1) % corners.Count]), ElementId.InvalidElementId)).ToList());
                room.Category = room.Category ?? Categories.Get(BuiltInCategory.OST_Rooms);
            }
            if (json["parameterBindings"] == null) return;
            using (var transaction = new Transaction(document, "parameter bindings"))
            {
                transaction.Start();
                foreach (JObject item in json["parameterBindings"])
                {
                    var categories = new CategorySet();
                    foreach (var name in item["categories"]) categories.Insert(Categories.Get((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), (string)name)));
                    document.ParameterBindings.Insert(new Definition((string)item["name"]),
                        (bool?)item["type"] == true ? new TypeBinding { Categories = categories } : new InstanceBinding { Categories = categories });
                }
                transaction.Commit();
            }
        }
    }
}
