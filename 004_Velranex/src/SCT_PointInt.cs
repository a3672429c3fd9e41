using System;

/// <summary>A point or size with integer coordinates.</summary>
public struct SCT_PointInt
{
	public int X;
	public int Y;

	public SCT_PointInt(int x, int y)
	{
		X = x;
		Y = y;
	}

	/// <summary>Both coordinates set to the same value.</summary>
	public SCT_PointInt(int value)
		: this(value, value)
	{
	}

	/// <summary>Makes the box a square whose side is the larger coordinate of the size.</summary>
	public static void SetSquare(ref SCT_PointInt box, SCT_PointInt size)
	{
		int side = Math.Max(size.X, size.Y);
		box.X = side;
		box.Y = side;
	}
}
