/*
 * Depth-first form of the geometry graph search: found vertices go on a stack, so the vertex found
 * most recently is expanded next and the walk goes deep before it goes wide.
 */
using Welnevan.Math.Topology;
using System;
using System.Collections.Generic;

namespace Welnevan.Math.Algorithms.Search
{
	public class DepthFirstGeometryGraphSearch : GeometryGraphSearchBase
	{
		public DepthFirstGeometryGraphSearch() : this(new DefaultGraphSearchHandler()) { }

		private readonly Stack<IVertex2> _stack = new Stack<IVertex2>();

		public DepthFirstGeometryGraphSearch(IGraphSearchHandler pHandler) : base(pHandler) { }

		protected override IVertex2 NextVertex()
		{
			if (_stack.Count > 0)
				return _stack.Pop();
			return null;
		}

		protected override bool SetFound(IVertex2 pVertex)
		{
			_stack.Push(pVertex);
			return base.SetFound(pVertex);
		}
	}
}
