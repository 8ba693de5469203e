/*
 * Measures a family instance by its box in the document's active view: Length is the X span, Width
 * the Y span and Height the Z span. A beam turned off the axes therefore reports its box size
 * rather than its own length.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace LorroVel.ClipFloor.GetInformation
{
    /// <summary>
    /// 获取梁的世界坐标系的宽度高度长度尺寸
    /// </summary>
    public class GetProfileOfBeam
    {
        public double Length { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// 通过类型实例构造族尺寸的长宽高
        /// </summary>
        public GetProfileOfBeam(FamilyInstance familyInstance)
        {
            BoundingBoxXYZ boxXYZ = familyInstance.get_BoundingBox(familyInstance.Document.ActiveView);

            Length = boxXYZ.Max.X - boxXYZ.Min.X;
            Width = boxXYZ.Max.Y - boxXYZ.Min.Y;
            Height = boxXYZ.Max.Z - boxXYZ.Min.Z;
        }
    }
}
