/*
 * Read-only queries over one Revit document for levels, floors, plan views and spot dimension
 * types. Each query builds a fresh FilteredElementCollector, so results reflect the document at
 * call time and nothing is cached. The view lookups build on CollectViewPlans, and
 * SelectViewPlan(Level) builds on SelectViewPlans. They match a plan view to a level when its
 * PLAN_VIEW_LEVEL text equals the level name. Single-result lookups return null when nothing
 * matches.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoSpotDimensionAddin
{
    public class FilterUtils
    {
        public FilterUtils(ExternalCommandData commandData)
        {
            // Requires an active UI document; the document is fixed here and used by every query.
            doc = commandData.Application.ActiveUIDocument.Document;
        }
        public FilterUtils(Document doc)
        {
            this.doc = doc;
        }
        Document doc;

        public List<Level> CollectLevels()
        {
            // Levels come back sorted from lowest to highest Elevation.
            return new FilteredElementCollector(doc)
                  .OfCategory(BuiltInCategory.OST_Levels)
                  .OfClass(typeof(Level))
                  .Cast<Level>()
                  .OrderBy(x => x.Elevation)
                  .ToList();
        }
        public List<Floor> CollectFloors(View view = null)
        {
            // With a view, the collector holds only elements visible in that view; without one, it
            // covers the whole document.
            FilteredElementCollector filterFloors = view == null
                ? new FilteredElementCollector(doc)
                : new FilteredElementCollector(doc, view.Id);
            var floors = filterFloors.OfCategory(BuiltInCategory.OST_Floors).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            return floors;
        }
        public List<Floor> CollectFloors(Level level, View view)
        {
            int id = level.Id.IntegerValue;
            FilteredElementCollector filterFloors = 
                new FilteredElementCollector(doc, view.Id).OfCategory(BuiltInCategory.OST_Floors);
            // Checks that the level is among this document's levels; otherwise the empty list is
            // returned without filtering floors.
            List<Level> levels = CollectLevels().Where(x => x.Id.IntegerValue == level.Id.IntegerValue).ToList();
            var floors = new List<Floor>();
            if (levels.Count > 0)
            {
                // ElementLevelFilter keeps floors whose level id equals the given level, among
                // those visible in the view.
                floors = filterFloors.OfClass(typeof(Floor)).WherePasses(new ElementLevelFilter(new ElementId(id))).Cast<Floor>().ToList();
            }
            return floors;
        }

        public ViewPlan SelectViewPlan(string name){
            ViewPlan viewPlan = null;
        // Contains is a case-sensitive substring match, so several views can match; the first in
        // collector order wins.
        var _viewFilter = (from v in CollectViewPlans()
                  where v.Name.Contains(name)
                  select v).ToList();

        if (0 < _viewFilter.Count)
        {
            viewPlan = _viewFilter.First();
        }

        return viewPlan;
    }
        public ViewPlan SelectViewPlan(Level level){
            ViewPlan viewPlan = null;

            var viewFilter = SelectViewPlans(level).FirstOrDefault();

        if (viewFilter != null)
        {
            viewPlan = viewFilter;
        }

        return viewPlan;
    }
        public List<ViewPlan> SelectViewPlans(Level level, bool excludeAnalytical = false)
        {
            List<ViewPlan> viewPlans = new List<ViewPlan>();
            // With excludeAnalytical, a view must also have its analytical model categories
            // hidden; a view lacking the level parameter never matches.
            var viewFilter = (from x in CollectViewPlans()
                              where excludeAnalytical
                                  ? x.get_Parameter(BuiltInParameter.PLAN_VIEW_LEVEL)?.AsString() == level.Name && x.AreAnalyticalModelCategoriesHidden
                                  : x.get_Parameter(BuiltInParameter.PLAN_VIEW_LEVEL)?.AsString() == level.Name
                              select x).ToList();
            if (0 < viewFilter.Count)
            {
                viewPlans = viewFilter;
            }
            return viewPlans;
        }
        public List<ViewPlan> CollectViewPlans()
        {
            //获取文档所有视图及视图样板
            FilteredElementCollector col = new FilteredElementCollector(doc).OfClass(typeof(ViewPlan));
            var viewPlans = col.Cast<ViewPlan>().ToList();
            return viewPlans;
        }

        public SpotDimensionType SelectSpotDimensionType(string name)
        {
            List<SpotDimensionType> list = CollectSpotDimensionTypes();
            SpotDimensionType spotDimensionType;
            if (list.Count > 0)
            {
                // Name match ignores case; null when no type matches.
                spotDimensionType = list.FirstOrDefault((SpotDimensionType s) => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                spotDimensionType = null;
            }
            return spotDimensionType;
        }
        public List<SpotDimensionType> CollectSpotDimensionTypes()
        {
            FilteredElementCollector col = new FilteredElementCollector(doc).OfClass(typeof(SpotDimensionType));
            return col.Cast<SpotDimensionType>().ToList<SpotDimensionType>();
        }
    }
}
