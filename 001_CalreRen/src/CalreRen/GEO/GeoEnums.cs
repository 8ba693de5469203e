/*
 * Enumerations used by the grid helpers: BubbleSuffix values index GridUtils' letter table,
 * CurveDriveInsertMode picks how CalculateGridSegments cuts a grid, plus quadrant and side values.
 */
namespace CalreRen.GEO
{
	public enum BubbleSuffix
	{
		None = 0,
		Start = 1,
		End = 2,
		Both = 3,
	}

	public enum CurveDriveInsertMode
	{
		ByEntireAxis = 0,
		ByDividedSegments = 1,
		ByCurrentSegment = 2,
		ByExtireNet = 3,
		ByDividedNet = 4,
		ByNone = 5,
	}

	public enum Quartile
	{
		First = 0,
		Second = 1,
		Third = 2,
		Fourth = 3,
		Up = 4,
		Down = 5,
		Left = 6,
		Right = 7,
	}
}
