/*
 * Takes the box of a family instance in the active view and stores its spans along world X, Y and
 * Z as Length, Width and Height. A rotated column reports the size of its axis-aligned box.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace LorroVel.ClipFloor.GetInformation
{
    /// <summary>
    /// 获取柱的世界坐标系的宽度高度长度尺寸
    /// </summary>
    public class GetProfileOfColumn
    {
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// 通过类型实例构造族尺寸的长宽高
        /// </summary>
        public GetProfileOfColumn(FamilyInstance familyInstance)
        {
            BoundingBoxXYZ boxXYZ = familyInstance.get_BoundingBox(familyInstance.Document.ActiveView);

            Length = boxXYZ.Max.X - boxXYZ.Min.X;
            Width = boxXYZ.Max.Y - boxXYZ.Min.Y;
            Height = boxXYZ.Max.Z - boxXYZ.Min.Z;
        }
    }
}
