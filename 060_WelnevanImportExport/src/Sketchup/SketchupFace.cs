/*
 * Holds one imported face: its normal, an outer contour loop, any number of hole loops, and front
 * and back materials. The importer may set the outer loop and each material only once. Transformed
 * produces a moved copy for world-space output.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupFace
    {
        private SketchupLoop _outerLoop;
        private readonly List<SketchupLoop> _innerLoops;
        private SketchupMaterial _frontMaterial;
        private SketchupMaterial _backMaterial;

        public Vect3 Normal { get; }

        public SketchupLoop ContourLoop => _outerLoop;

        public IEnumerable<SketchupLoop> Holes => _innerLoops;

        public SketchupMaterial FrontMaterial => _frontMaterial;

        public SketchupFace(Vect3 normal)
        {
            Normal = normal;
            _innerLoops = new List<SketchupLoop>();
        }

        /// <summary>
        /// A second call throws InvalidOperationException, so a face keeps at most one contour.
        /// </summary>
        internal void SetOuterLoop(SketchupLoop outerLoop)
        {
            if (_outerLoop != null)
            {
                throw new InvalidOperationException("Outer loop is alredy set.");
            }
            _outerLoop = outerLoop;
        }

        internal void SetFrontMaterial(SketchupMaterial material)
        {
            if (_frontMaterial != null)
            {
                throw new InvalidOperationException("Front material is alredy set.");
            }
            _frontMaterial = material;
        }

        internal void SetBackMaterial(SketchupMaterial material)
        {
            if (_backMaterial != null)
            {
                throw new InvalidOperationException("Back material is alredy set.");
            }
            _backMaterial = material;
        }

        internal void AddInnerLoop(SketchupLoop innerLoop)
        {
            _innerLoops.Add(innerLoop);
        }

        /// <summary>
        /// Returns a new face with both the contour and the holes mapped through transform, leaving
        /// the original untouched. The normal is copied as it is, and the materials are shared by
        /// reference. The outer loop must already be set, because it is dereferenced here.
        /// </summary>
        public SketchupFace Transformed(ref Matrix4x4 transform)
        {
            var transformed = new SketchupFace(Normal);
            transformed.SetOuterLoop(_outerLoop.Transformed(ref transform));
            transformed.SetFrontMaterial(_frontMaterial);
            transformed.SetBackMaterial(_backMaterial);
            foreach (var loop in _innerLoops)
            {
                transformed.AddInnerLoop(loop.Transformed(ref transform));
            }
            return transformed;
        }
    }
}
