/*
 * The three coordinate axes, X, Y and Z, numbered 0 to 2.
 */
namespace Welnevan.Math.LinearAlgebra
{
	public enum Axis
	{
		X,
		Y,
		Z
	}
}
