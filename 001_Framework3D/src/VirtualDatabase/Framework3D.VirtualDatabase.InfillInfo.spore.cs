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
	/// A value type whose six references start out null, so any of them may be unset; readers
	/// should check for null before use.
	/// </summary>
	public struct InfillInfo {
		public GraphElement FrontID;
		public GraphElement BackID;
		public GraphElement FrontThickness;
		public GraphElement BackThickness;
		public GraphElement FrontComp;
		public GraphElement BackComp;
	}
}
