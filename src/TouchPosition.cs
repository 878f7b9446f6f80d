/// <summary>
/// Names nine screen spots: top, middle and bottom, each also with left and right forms.
/// </summary>
public enum TouchPosition
{
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight
}
