using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using Framework3D.DataBase;
using Framework3D.Geometry.Blocks;
using Framework3D.VirtualDatabase.Serialize;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Welnevan.WireframeModel;
using Kernel;
using Kernel.dotnet.Dispatch;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Decorators;
using Microsoft.FSharp.Collections;
using Core;
using Microsoft.FSharp.Core;
using Stag.Kernel;
using Stag.Tools;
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
