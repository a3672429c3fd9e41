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
	/// Undefined is -1, so the default value zero is Vertical, not Undefined. Fields that need
	/// Undefined must be set to it.
	/// </summary>
	public enum CrossSectionDirectionEnum {
		Undefined = -1, Vertical = 0, Horizontal = 1
	}
}
