using System;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using Framework3D.DataBase;
using Framework3D.Geometry.Blocks;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using Framework3D.VirtualDatabase.LockDimensionInfo.Locks;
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
	/// Takes the snap values as plain doubles followed by the event arguments. This is unlike the
	/// usual sender-plus-arguments signature.
	/// </summary>
	public delegate void TakeSnapEventHandler(double delta, double phi, EventArgs e);
}
