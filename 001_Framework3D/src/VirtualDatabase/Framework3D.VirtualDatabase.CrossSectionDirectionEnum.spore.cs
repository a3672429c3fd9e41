using System.Windows;
using System.Xml.Serialization;
using Framework3D.Geometry.Blocks;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Kernel;
using Kernel.dotnet.SceneGraph;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;


namespace Framework3D.VirtualDatabase {
	/// <summary>
	/// Undefined is -1, so the default value zero is Vertical, not Undefined. Fields that need
	/// Undefined must be set to it.
	/// </summary>
	public enum CrossSectionDirectionEnum {
		Undefined = -1, Vertical = 0, Horizontal = 1,
		// The section line across the screen's x (a horizontal cut) or up its z, and the same
		// two as the kernel names them against the reference axis.
		X = Horizontal, Z = Vertical, REFERENCE_AXIS_COINCIDES = Vertical, REFERENCE_AXIS_FLIPPED = Horizontal
	}
}
