using System.Collections.Generic;
using Kernel.dotnet.Framework;
using Framework3D.VirtualDatabase;
using Welnevan.Wireframe;

namespace Framework3D.Geometry
{
	/// <summary>
	/// The structural class of each node of a model, as EdgeClass gives the edges theirs. No
	/// building type has node classes besides Unknown, so the analysis clears them.
	/// </summary>
	public static class NodeClass
	{
		public static void ModelAnalysis(IEnumerable<WireframeVertex> IEnu, BuildingTypeEnum bte)
		{
			foreach (HydroWireframeVertex vertex in IEnu)
				vertex.NodeClass = NodeClassEnum.Unknown;
		}
	}
}
