/*
 * Holds a vertex array and an index array. Duplicate builds a new ShapeGeometry over the same
 * arrays, so the copy and the original share the vertex and index data.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.GeometryModeling {
    [Serializable]
	public class ShapeGeometry : IDuplicatable {

        public VertexPT[] Vertices { get; }
        public int[] Indices { get; }
        
		public ShapeGeometry(VertexPT[] vertices, int[] indices) {
            Vertices = vertices;
            Indices = indices;
		}

		public object Duplicate(DuplicationContext context) {
            return new ShapeGeometry(Vertices, Indices);
		}
	}
}
