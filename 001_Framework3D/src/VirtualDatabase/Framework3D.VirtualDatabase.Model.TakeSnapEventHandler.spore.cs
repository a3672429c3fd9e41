/*
 * Declares the callback type for a snap event, which receives two doubles, delta and phi, along
 * with standard event arguments.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using Framework3D.Geometry.Blocks;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Kernel;
using Kernel.dotnet.SceneGraph;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;


namespace Framework3D.VirtualDatabase {
	public delegate void TakeSnapEventHandler(double delta, double phi, EventArgs e);
}
