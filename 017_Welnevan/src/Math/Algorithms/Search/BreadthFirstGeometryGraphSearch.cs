/*
 * Breadth-first form of the geometry graph search: found vertices wait in a first-in, first-out
 * queue, so they are expanded in the order they were found, closest hops first.
 */
using Welnevan.Math.Topology;
using System;
using System.Collections.Generic;

namespace Welnevan.Math.Algorithms.Search
{
	public class BreadthFirstGeometryGraphSearch : GeometryGraphSearchBase
	{
		public BreadthFirstGeometryGraphSearch() : this(new DefaultGraphSearchHandler()) { }
		private Queue<IVertex2> mQueue = new Queue<IVertex2>();

		public BreadthFirstGeometryGraphSearch(IGraphSearchHandler pHandler) : base(pHandler) { }

		protected override IVertex2 NextVertex()
		{
			if (mQueue.Count > 0)
				return mQueue.Dequeue();
			return null;
		}

		protected override bool SetFound(IVertex2 pVertex)
		{
			mQueue.Enqueue(pVertex);
			return base.SetFound(pVertex);
		}
	}
}
