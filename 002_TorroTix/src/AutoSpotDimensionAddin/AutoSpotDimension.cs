using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AutoSpotDimensionAddin
{
    /// <summary>
    /// Places a spot elevation at the top middle of each floor in the chosen range: the selection
    /// or the active view (in the active view), or every level's floors in that level's plan. With
    /// IsOnlyLowerFloor only dropped slabs (top below their level) are marked; with IsRelative a
    /// dropped slab gets the "_降板" copy of the spot type when the project has it.
    /// </summary>
    public class AutoSpotDimension
    {
        private const string DroppedSuffix = "_降板";
        private readonly UIDocument uidoc;
        private readonly Document doc;

        public AutoSpotDimension(UIDocument uidoc)
        {
            this.uidoc = uidoc;
            doc = uidoc.Document;
        }

        /// <summary>
        /// Returns the spots placed, or -1 when the project has no spot type of the set name.
        /// </summary>
        public int Execute(IntermediateData data)
        {
            FilterUtils utils = new FilterUtils(doc);
            SpotDimensionType spotType = utils.SelectSpotDimensionType(GlobalParam.SpotDimensionTypeName);
            if (spotType == null)
            {
                return -1;
            }
            SpotDimensionType droppedType = utils.SelectSpotDimensionType(GlobalParam.SpotDimensionTypeName + DroppedSuffix);
            List<KeyValuePair<Floor, View>> targets = CollectTargets(utils, data.RangeType);
            if (data.IsOnlyLowerFloor)
            {
                targets = targets.Where(x => IsDropped(x.Key)).ToList();
            }

            int count = 0;
            using (FrmProgressBar progress = new FrmProgressBar(GlobalParam.CmdName))
            using (Transaction transaction = new Transaction(doc, GlobalParam.CmdName))
            {
                progress.prgbr_Status.Maximum = targets.Count;
                progress.Show();
                transaction.Start();
                foreach (KeyValuePair<Floor, View> target in targets)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (progress.cancel)
                    {
                        break;
                    }
                    SpotDimensionType type = data.IsRelative && droppedType != null && IsDropped(target.Key) ? droppedType : spotType;
                    PlaceSpot(target.Key, target.Value, type);
                    count++;
                    progress.prgbr_Status.Value = count;
                    progress.lbl_Count.Text = count + "/" + targets.Count;
                }
                transaction.Commit();
            }
            return count;
        }

        private List<KeyValuePair<Floor, View>> CollectTargets(FilterUtils utils, RangeType rangeType)
        {
            View activeView = doc.ActiveView;
            switch (rangeType)
            {
                case RangeType.CurrentSelection:
                    return uidoc.Selection.GetElementIds().Select(id => doc.GetElement(id)).OfType<Floor>()
                        .Select(f => new KeyValuePair<Floor, View>(f, activeView)).ToList();
                case RangeType.CurrentView:
                    return utils.CollectFloors(activeView).Select(f => new KeyValuePair<Floor, View>(f, activeView)).ToList();
                default:
                    List<KeyValuePair<Floor, View>> targets = new List<KeyValuePair<Floor, View>>();
                    foreach (Level level in utils.CollectLevels())
                    {
                        ViewPlan plan = utils.SelectViewPlan(level);
                        if (plan != null)
                        {
                            targets.AddRange(utils.CollectFloors(level, plan).Select(f => new KeyValuePair<Floor, View>(f, plan)));
                        }
                    }
                    return targets;
            }
        }

        private static bool IsDropped(Floor floor)
        {
            return floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)?.AsDouble() < 0;
        }

        private void PlaceSpot(Floor floor, View view, SpotDimensionType type)
        {
            BoundingBoxXYZ box = floor.get_BoundingBox(view);
            XYZ origin = new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Max.Z);
            double offset = GlobalParam.elevation_Offset / 304.8;
            XYZ end = origin + XYZ.BasisX * offset;
            SpotDimension spot = doc.Create.NewSpotElevation(view, new Reference(floor), origin, end, end, origin, offset != 0);
            spot.ChangeTypeId(type.Id);
        }
    }
}
