/*
 * Plain holder of three settable HydroWireframeEdge references, named for gutter, ridge and
 * symmetrical ridge, with no logic or checks.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Framework3D.Geometry
{
	public class EdgesReferences
	{
		public HydroWireframeEdge edgeGutterReference
		{
			get;
			set;
		}
		public HydroWireframeEdge edgeRidgeReference
		{
			get;
			set;
		}
		public HydroWireframeEdge edgeRidgeSymetricalReference
		{
			get;
			set;
		}
	}
}
