/** How the terrain is colored. */
public enum Ferr2DT_ColorType
{
	SolidColor,
	Gradient,
	DistanceGradient,
	PreserveVertColor
}

/** How the inside of a terrain path is filled. */
public enum Ferr2DT_FillMode
{
	Closed,
	Skirt,
	None,
	InvertedClosed,
	FillOnlyClosed,
	FillOnlySkirt
}

/** The direction a terrain segment faces. */
public enum Ferr2DT_TerrainDirection
{
	Top,
	Left,
	Right,
	Bottom,
	/// <summary>
	/// Set to 100 so it stays clear of the four directions, 0 to 3, which will not shift if more
	/// are added.
	/// </summary>
	None = 100
}
