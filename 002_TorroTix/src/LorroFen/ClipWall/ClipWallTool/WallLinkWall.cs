using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace LorroFen.ClipWall.ClipWallTool
{
    /// <summary>
    /// 墙与墙的关联：一面墙的顶部约束为另一面墙时，前者为附墙（OtherWall），后者为主墙（MailWall）。
    /// </summary>
    public static class WallLinkWall
    {
        public enum LinkState
        {
            MailWallOrNoLink,
            OtherWall,
            MailWall
        }

        /// <summary>
        /// 墙的关联状态：顶部约束到主墙的为附墙；有附墙约束到它的为主墙；其余为未关联。
        /// </summary>
        public static LinkState WallIsLink(Wall wall)
        {
            if (GetLinkMailWallsId(wall).Count > 0)
            {
                return LinkState.OtherWall;
            }
            if (GetLinkOtherWallsId(wall).Count > 0)
            {
                return LinkState.MailWall;
            }
            return LinkState.MailWallOrNoLink;
        }

        /// <summary>
        /// 附墙的主墙：它的顶部约束所指的墙
        /// </summary>
        public static ICollection<ElementId> GetLinkMailWallsId(Wall wall)
        {
            List<ElementId> ids = new List<ElementId>();
            Parameter top = wall.LookupParameter("顶部约束");
            if (top != null && wall.Document.GetElement(top.AsElementId()) is Wall)
            {
                ids.Add(top.AsElementId());
            }
            return ids;
        }

        /// <summary>
        /// 主墙的附墙：顶部约束指向它的墙
        /// </summary>
        public static ICollection<ElementId> GetLinkOtherWallsId(Wall wall)
        {
            return new FilteredElementCollector(wall.Document).OfClass(typeof(Wall)).Cast<Wall>()
                .Where(w => w.Id != wall.Id && w.LookupParameter("顶部约束") != null && w.LookupParameter("顶部约束").AsElementId() == wall.Id)
                .Select(w => w.Id).ToList();
        }
    }
}
