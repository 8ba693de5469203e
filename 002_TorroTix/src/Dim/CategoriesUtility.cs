using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Dim
{
    /// <summary>
    /// A group of built-in categories that the filters take as one choice (columns are
    /// architectural and structural columns, and so on).
    /// </summary>
    public class CategoryOptions
    {
        public CategoryOptions(params string[] categoryNames)
        {
            // A name that this Revit version does not know is left out.
            Categories = categoryNames
                .Select(n => Enum.TryParse(n, out BuiltInCategory c) ? c : BuiltInCategory.INVALID)
                .Where(c => c != BuiltInCategory.INVALID)
                .ToList();
        }

        public List<BuiltInCategory> Categories { get; }
    }

    /// <summary>
    /// Category filters built from category groups.
    /// </summary>
    public static class CategoriesUtility
    {
        /// <summary>
        /// Passes elements of any category in the groups, or anything passing otherFilter.
        /// </summary>
        public static ElementFilter CreateFilter(List<CategoryOptions> options, ElementFilter otherFilter)
        {
            List<ElementFilter> filters = options.SelectMany(o => o.Categories)
                .Select(c => (ElementFilter)new ElementCategoryFilter(c)).ToList();
            if (otherFilter != null)
            {
                filters.Add(otherFilter);
            }
            return new LogicalOrFilter(filters);
        }

        public static ElementFilter CreateFilter(List<CategoryOptions> options)
        {
            return CreateFilter(options, null);
        }

        public static CategoryOptions ColumnCategory() => new CategoryOptions("OST_Columns", "OST_StructuralColumns");

        public static CategoryOptions DoorCategory() => new CategoryOptions("OST_Doors");

        public static CategoryOptions WindowCategory() => new CategoryOptions("OST_Windows");

        public static CategoryOptions StairsCategory() => new CategoryOptions("OST_Stairs");

        public static CategoryOptions CurtainCategory() => new CategoryOptions("OST_CurtainWallPanels");

        public static CategoryOptions CurtainMullionsCategory() => new CategoryOptions("OST_CurtainWallMullions");

        public static CategoryOptions RoofCategory() => new CategoryOptions("OST_Roofs");

        public static CategoryOptions FloorCategory() => new CategoryOptions("OST_Floors");
    }
}
