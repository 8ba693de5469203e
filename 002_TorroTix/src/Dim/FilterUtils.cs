/*
 * Builds Revit ElementFilter objects for collectors: walls, columns, doors and windows, and a
 * combined set of model categories. Some are built through CategoriesUtility.CreateFilter from a
 * list of CategoryOptions plus an optional extra filter. The filters nest: GenerModelFilter passes
 * WallOrColumnFilter as its extra filter, and AbnormityColumnFilter ORs in InstanceFilter.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Dim
{
    public static class FilterUtils
    {
        public static ElementFilter WallOrColumnFilter()
        {
            // The second argument false means the class filter is not inverted, so it matches
            // elements of class Wall.
            ElementClassFilter otherFilter = new ElementClassFilter(typeof(Wall), false);
            return CategoriesUtility.CreateFilter(new List<CategoryOptions>
            {
               CategoriesUtility.ColumnCategory()
            }, otherFilter);
        }



        /// <summary>
        /// Matches elements that are both in OST_Columns and of class Wall, or that pass the
        /// door/window InstanceFilter.
        /// </summary>
        public static ElementFilter AbnormityColumnFilter()
        {
            ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Columns);
            ElementClassFilter classFilter = new ElementClassFilter(typeof(Wall));
            LogicalAndFilter andFilter = new LogicalAndFilter(filter, classFilter);
            return new LogicalOrFilter(andFilter, InstanceFilter());
        }

        internal static ElementFilter GenerModelFilter()
        {
            return CategoriesUtility.CreateFilter(new List<CategoryOptions>
            {
                 CategoriesUtility.DoorCategory(),
                 CategoriesUtility.WindowCategory(),
                 CategoriesUtility.StairsCategory(),
                 CategoriesUtility.CurtainCategory(),
                 CategoriesUtility.CurtainMullionsCategory(),
                 CategoriesUtility.RoofCategory(),
                 CategoriesUtility.FloorCategory()
            }, WallOrColumnFilter());
        }


        /// <summary>
        /// Requires both the walls category and the Wall class, so elements in the walls category
        /// with another class are excluded.
        /// </summary>
        public static ElementFilter WallFilter()
        {
            ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            ElementClassFilter classFilter = new ElementClassFilter(typeof(Wall));
            return new LogicalAndFilter(filter, classFilter);
        }

        public static ElementFilter InstanceFilter()
        {
            return CategoriesUtility.CreateFilter(new List<CategoryOptions>
            {
                CategoriesUtility.DoorCategory(),
                CategoriesUtility.WindowCategory()
            });
        }

        /// <summary>
        /// Matches either architectural or structural columns.
        /// </summary>
        public static ElementFilter ColumnFilter()
        {
            ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_Columns);
            ElementCategoryFilter filter2 = new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns);
            return new LogicalOrFilter(filter, filter2);
        }

        /// <summary>
        /// Returns false when WallType is null, and true only for WallKind.Curtain.
        /// </summary>
        internal static bool IsCurtainWall(Wall wall)
        {
            return wall.WallType != null && wall.WallType.Kind == WallKind.Curtain;
        }
    }
}
