/// <summary>
/// Two option enums: flare sign, and a choice of axis.
/// </summary>
public enum FlareType
{
	Negative,
	Positive
}
public enum Axis
{
	X,
	Y,
	XY
}
