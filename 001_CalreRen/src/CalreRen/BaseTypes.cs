/*
 * Shared enumerations and small structs: a style enumeration, jig kinds, ribbon item kinds, a
 * plain integer rectangle, and a text jig record holding a Revit XYZ position, a uint colour and
 * content.
 */
namespace CalreRen
{
	public enum EvleTraStyle
	{
		Origin = 0,
		Traditional = 1,
		ClassificationNew = 2,
		Ribbon = 3,
		Normal = 4,
	}

	public enum JigType
	{
		RubbleLine = 0,
		RubbleDimension = 1,
	}

	public struct Rect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	internal enum RibbonMenuItemType
	{
		TextBox = 0,
		ComboBox = 1,
		ComboBoxMember = 2,
		PushButton = 3,
		PulldownButton = 4,
		SplitButton = 5,
		ToggleButton = 6,
		Stack = 7,
		RadioButtonGroup = 8,
		Separator = 9,
		SlidOut = 10,
		Item = 11,
	}

	public struct TextJig
	{
		public Autodesk.Revit.DB.XYZ pos;
		public uint color;
		public string content;
	}
}
