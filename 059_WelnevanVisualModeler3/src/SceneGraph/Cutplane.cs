/*
 * A leaf scene node that holds a plane, a material for the cut faces and a relative epsilon. The
 * public constructor rejects a null material and stores the plane normalized. Cloning goes through
 * a guarded private constructor, then copies the plane by value, duplicates the material through
 * the duplication context and copies the epsilon. Creating one marks the cutplane flags as
 * modified.
 */
using System;
using Welnevan.MathF.Geometry;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// visible plane used for cutting 3D models
    /// </summary>
    public class Cutplane : LeafNode
    {
        private PlaneF _plane;
        public float RelativeEpsilon { get; private set; }
        public PlaneF Plane { get { return _plane; } }
        public IVisualMaterial CutMaterial { get; private set; }

        protected override SceneFlags ModifiedFlagsOnConstruction
        { get { return SceneFlags.Cutplanes; } }

        public Cutplane(PlaneF plane, IVisualMaterial cutMaterial, float relativeEpsilon = 0.001f)
        {
            // The material is checked before any field is assigned, so a null material leaves no
            // half-built node behind.
            if (cutMaterial == null)
                throw new ArgumentException("CutMaterial must not be null!");

            this._plane = plane;
            // The field is normalized, not the argument, so Plane always returns the normalized
            // form of what was passed in.
            _plane.Normalize();
            RelativeEpsilon = relativeEpsilon;
            this.CutMaterial = cutMaterial;
        }

        /// <summary>
        /// Only CreateClone calls this, with true. Every field stays unset until CopyDataIntoClone
        /// fills it in.
        /// </summary>
        private Cutplane(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
                throw new System.Exception(":(");
        }

        protected override VisualNode CreateClone()
        { return new Cutplane(true); }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (Cutplane) clone;
            instance._plane = this._plane;
            instance.CutMaterial = context.Duplicate(this.CutMaterial);
            instance.RelativeEpsilon = this.RelativeEpsilon;
        }

	    public override void Accept(SceneVisitor visitor)
        { visitor.VisitCutplane(this); }
    }
}
