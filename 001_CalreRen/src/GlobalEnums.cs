/// <summary>
/// Two global enumerations: DirectionEnum, a uint-backed set of sixteen orders combining horizontal
/// and vertical sweeps, and ResultType, twelve outcome codes from Succeed to OtherIdea.
/// </summary>
public enum DirectionEnum : uint
{
	LeftRight = 0u,
	LeftRightBottomTop = 1u,
	LeftRightTopBottom = 2u,
	RightLeft = 3u,
	RightLeftBottomTop = 4u,
	RightLeftTopBottom = 5u,
	BottomTop = 6u,
	BottomTopLeftRight = 7u,
	BottomTopRightLeft = 8u,
	TopBottom = 9u,
	TopBottomLeftRight = 10u,
	TopBottomRightLeft = 11u,
	LeftBottomRightTop = 12u,
	LeftTopRightBottom = 13u,
	RightBottomLeftTop = 14u,
	RightTopLeftBottom = 15u,
}

public enum ResultType
{
	Succeed = 0,
	Warning = 1,
	ActionPrompt = 2,
	Fail = 3,
	Cancel = 4,
	Info = 5,
	Custom = 6,
	NoSelection = 7,
	NoTarget = 8,
	NotApplicable = 9,
	NoNewType = 10,
	OtherIdea = 11,
}
