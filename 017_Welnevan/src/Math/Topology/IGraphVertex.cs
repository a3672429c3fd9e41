/*
 * Graph vertex exposing its edges and their count.
 */
namespace Welnevan.Math.Topology
{
	using System;
	using System.Collections.Generic;

	public interface IGraphVertex
	{		
		IEnumerable<IGraphEdge> Edges { get; }

		int EdgeCount { get; }
	}
}
