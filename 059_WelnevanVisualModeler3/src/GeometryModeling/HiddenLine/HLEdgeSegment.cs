/*
 * One 2D piece of a projected edge, plus how many faces hide it; the evaluator keeps only pieces
 * with `QuantitiveInvisibility` zero.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {

	using Math.LinearAlgebra;

	public class HLEdgeSegment  {

		public HLEdge OwnerEdge { get; private set; }
		public Vect2 StartPosition { get; private set; }
		public Vect2 EndPosition { get; private set; }

		public int QuantitiveInvisibility { get; private set; }

		internal HLEdgeSegment(HLEdge owner, Vect2 startPosition, Vect2 endPosition, int quantitiveInvisibility = 0) {
			this.OwnerEdge = owner;
			this.StartPosition = startPosition;
			this.EndPosition = endPosition;

			this.QuantitiveInvisibility = quantitiveInvisibility;
		}
	}
}
