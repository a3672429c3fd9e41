/*
 * Names an edge's direction; Undefined is 0, the default for an unset field.
 */
using Kernel.dotnet.SceneGraph;

namespace Framework3D.Geometry.Numbering
{
	public enum EdgeOrientation
	{
		Undefined, Horizontal, Vertical
	}

}
