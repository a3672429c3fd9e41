/*
 * Names nine anchor points of a 3 by 3 grid, numbered row by row from the bottom left, so the
 * value is 3 times row plus column; TopRight is 3*2+2 = 8.
 */
using System.Xml.Serialization;
using Framework3D.Geometry.Blocks;
using GlmSharp;
using Kernel;
using Kernel.dotnet.SceneGraph;


namespace Framework3D.VirtualDatabase.LockDimensionInfo {
	public enum Location {
		BottomLeft = 0,
		Bottom = 1,
		BottomRight = 2,
		Left = 3,
		Middle = 4,
		Right = 5,
		TopLeft = 6,
		Top = 7,
		TopRight = 8
	}
}
