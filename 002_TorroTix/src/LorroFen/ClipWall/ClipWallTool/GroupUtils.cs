using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace LorroFen.ClipWall.ClipWallTool
{
    public static class GroupUtils
    {
        /// <summary>
        /// 墙所在的组：第一个是组本身，其后是组的成员；墙不在组内时为null
        /// </summary>
        public static IList<ElementId> GetGroupMembers(Document doc, Wall wall)
        {
            Group group = doc.GetElement(wall.GroupId) as Group;
            if (group == null)
            {
                return null;
            }
            List<ElementId> ids = new List<ElementId>();
            ids.Add(group.Id);
            ids.AddRange(group.GetMemberIds());
            return ids;
        }
    }
}
