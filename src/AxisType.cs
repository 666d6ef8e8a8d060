/// <summary>
/// Three choices of axis: X alone, Y alone, or X and Y together.
/// </summary>
public enum AxisType
{
	X,
	Y,
	X_And_Y
}
