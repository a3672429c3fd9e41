/*
 * Describes a prism by a base polygon and a height. Recreate rebuilds its edges and base face from
 * these inside one model operation.
 */
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using System.Linq;
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe {
    public class WireframePrism : WireframeObject {
        protected double mHeight;
        protected List<Vect3> mBasePolygon;

        public double Height { get { return mHeight; } set { mHeight = value; } }

		protected internal WireframePrism() { }

		public WireframePrism(double pHeight, IEnumerable<Vect3> pVertexCoords, WorkPlane pWorkPlane)
			: base(pWorkPlane) {

			mBasePolygon = pVertexCoords.ToList();
			mHeight = pHeight;
		}

		protected override sealed void DeepCopyFrom(WireframeComponent other, DuplicationContext context) {
			base.DeepCopyFrom(other, context);
			var otherWfPrism = (WireframePrism)other;
			mHeight = otherWfPrism.mHeight;
			mBasePolygon = context.Duplicate(otherWfPrism.mBasePolygon);
		}

		/// <summary>
		/// Within one operation it removes every element, iterating over a copy because removal
		/// changes mElements. It then adds the base face, one edge from each base vertex along
		/// Normal times height, and the top outline offset the same way. Example: a square base
		/// with height 2 gives 4 vertical and 4 top edges, 2 units along the normal.
		/// </summary>
		public void Recreate() {
			mWireframe.BeginOperation(this);
			foreach (WireframeElement e in new List<WireframeElement>(mElements))
				mWireframe.Remove(e);

			var baseFace = mWireframe.AddFace(mBasePolygon);
			foreach (var v in baseFace.Verts)
				mWireframe.AddEdge(v.Coords, v.Coords + (baseFace.Normal * mHeight));
			foreach (var e in baseFace.AllEdges)
				mWireframe.AddEdge(e.StartVertex.Coords + (baseFace.Normal * mHeight), e.EndVertex.Coords + (baseFace.Normal * mHeight));
			mWireframe.EndOperation();
		}
    }
}
