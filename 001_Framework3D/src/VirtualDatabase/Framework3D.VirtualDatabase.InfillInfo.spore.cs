/*
 * Holds six graph elements for an infill in front and back pairs: an ID, a thickness and a comp
 * element for each side.
 */
using System.Windows;
using System.Xml.Serialization;
using Framework3D.Geometry.Blocks;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Kernel;
using Kernel.dotnet.SceneGraph;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;


namespace Framework3D.VirtualDatabase {
	public struct InfillInfo {
		public GraphElement FrontID;
		public GraphElement BackID;
		public GraphElement FrontThickness;
		public GraphElement BackThickness;
		public GraphElement FrontComp;
		public GraphElement BackComp;
	}
}
