/*
 * 2D and 3D vertices: Position or Coords, with Edges hidden by new to return typed edges of the
 * matching dimension.
 */
namespace Welnevan.Math.Topology
{
	using System.Collections.Generic;
	
	using Welnevan.Math.LinearAlgebra;
	using System;

	public interface IVertex2 : IGraphVertex
	{
		Vect2 Position { get; }

		new IEnumerable<IEdge2> Edges { get; }	
	}

	public interface IVertex3 : IGraphVertex
	{
		Vect3 Coords { get; }

		new IEnumerable<IEdge3> Edges { get; }
	}	
}
