/*
 * An ordered list of vertex positions forming one face boundary. Transformed returns a moved copy
 * and leaves this loop unchanged, while HomogeneTransform moves this loop's own vertices.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupLoop
    {
        private readonly List<Vect3> _vertices;

        public IEnumerable<Vect3> Vertices => _vertices;

        public SketchupLoop()
        {
            _vertices = new List<Vect3>();
        }

        public SketchupLoop(IEnumerable<Vect3> vertices)
        {
            // Copies the sequence, so later changes to the source do not affect the loop.
            _vertices = vertices.ToList();
        }

        internal void AddVertices(IEnumerable<Vect3> vertices)
        {
            _vertices.AddRange(vertices);
        }

        internal void HomogeneTransform(ref Matrix4x4 transform)
        {
            transform.HomogeneTransformAllInplace(_vertices);
        }

        internal SketchupLoop Transformed(ref Matrix4x4 transform)
        {
            // The vertices are first copied into a new list, so the in-place transform changes
            // only the copy.
            var result = new SketchupLoop();
            result.AddVertices(_vertices);
            transform.HomogeneTransformAllInplace(result._vertices);
            return result;
        }
    }
}
