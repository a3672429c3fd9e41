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
	/// No values are given explicitly, so Conservatory is zero and is what an unset field holds.
	/// New members should be added at the end to keep the existing numbers.
	/// </summary>
	public enum BuildingTypeEnum {
		Conservatory,
		CurtainWall,
		Pergola,
		InfillGrid
	}
}
