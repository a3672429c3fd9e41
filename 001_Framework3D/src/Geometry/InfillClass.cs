using System.Collections.Generic;
using Kernel.dotnet.Framework;
using Framework3D.VirtualDatabase;
using Welnevan.Wireframe;

namespace Framework3D.Geometry
{
	/// <summary>
	/// The class of each infill face of a model, as EdgeClass gives the edges theirs. Casements
	/// come with the framework's stored data, not from the geometry, so the analysis keeps a face
	/// that is one and gives the others no class.
	/// </summary>
	public static class InfillClass
	{
		public static void ModelAnalysis(IEnumerable<WireframeFace> IEnu, BuildingTypeEnum bte)
		{
			foreach (HydroWireframeFace face in IEnu)
				if (face.InfillClass != InfillClassEnum.eCasement)
					face.InfillClass = InfillClassEnum.eNoInfillClass;
		}
	}
}
