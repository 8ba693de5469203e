/*
 * Holds a Revit element together with a solid, as plain settable properties.
 */
namespace ZenneTix
{
    // 我的元件類別
    internal class MyElement
    {
        #region 屬性設置

        /// <summary>
        /// Both start null until assigned.
        /// </summary>
        public Autodesk.Revit.DB.Solid Solid { get; set; } public Autodesk.Revit.DB.Element Element { get; set; }

        #endregion 屬性設置
    }
}
