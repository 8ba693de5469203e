using Autodesk.Revit.DB;

namespace CalreRen.GEO
{
	/// <summary>
	/// 轴网上的点：所在的轴网及其在轴线上的归一化参数
	/// </summary>
	public class PointOnGrid
	{
		public Grid Grid;
		public double Parameter;
	}
}
