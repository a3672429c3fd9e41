/*
 * Stores an EdgeType for each halfedge and, optionally, the opposite halfedge of each one, so that
 * setting a type on a halfedge can also set it on its opposite. Callers fill types with the
 * chained Set, Inner, Smooth or Hard calls. They then call FinishConstruction once
 * OppositeHalfedges is assigned.
 */
using System;

namespace Welnevan.VisualModeler3.GeometryModeling {
	[Serializable]
	public class EdgeData : IDisposable {
		public EdgeType[] EdgeTypes;
		public int[] OppositeHalfedges;

		public EdgeData() {
		}

		public EdgeData(int count) {
			EdgeTypes = new EdgeType[count];
		}

		public EdgeData(EdgeType[] edgeTypes, int[] oppositeHalfedges) {
			EdgeTypes = edgeTypes;
			OppositeHalfedges = oppositeHalfedges;
		}

		/// <summary>
		/// Writes the type to each listed halfedge. Only if opposites are known, it also writes the
		/// type to each one's opposite, where a value below zero means there is none. Returns this
		/// so calls chain, e.g. Hard(0, 4).Smooth(7).
		/// </summary>
		public EdgeData Set(EdgeType type, params int[] halfedges) {
			for (int i = 0; i < halfedges.Length; i++) {
				int he = halfedges[i];
				EdgeTypes[he] = type;
			}
			if(OppositeHalfedges != null) {
				for (int i = 0; i < halfedges.Length; i++) {
					int he = halfedges[i];
					int opp = OppositeHalfedges[he];
					if (opp >= 0) {
						EdgeTypes[opp] = type;
					}
				}
			}
			return this;
		}

		public EdgeData Inner(params int[] halfedges) => Set(EdgeType.Inner, halfedges);
		public EdgeData Smooth(params int[] halfedges) => Set(EdgeType.Smooth, halfedges);
		public EdgeData Hard(params int[] halfedges) => Set(EdgeType.Hard, halfedges);

		/// <summary>
		/// Needs OppositeHalfedges set and both arrays of equal length. A halfedge still at the
		/// enum's zero value takes its opposite's type. If that is also zero, or there is no
		/// opposite, the halfedge becomes Inner.
		/// </summary>
		public void FinishConstruction() {
			if (OppositeHalfedges == null) {
				throw new Exception($"{nameof(EdgeData)}.{nameof(FinishConstruction)}(): set {nameof(OppositeHalfedges)} first!");
			}

			if(EdgeTypes.Length != OppositeHalfedges.Length) {
				throw new Exception($"{nameof(EdgeData)}.Normalize(): container size mismatch!");
			}

			for (int i = 0; i < OppositeHalfedges.Length; i++) {
				int opp = OppositeHalfedges[i];
				if (opp >= 0 && EdgeTypes[i] == 0) {
					EdgeTypes[i] = EdgeTypes[opp];
				}

				if (EdgeTypes[i] == 0) {
					EdgeTypes[i] = EdgeType.Inner;
				}
			}
		}

		public void Dispose() {
			EdgeTypes = null;
			OppositeHalfedges = null;
		}
	}
}
