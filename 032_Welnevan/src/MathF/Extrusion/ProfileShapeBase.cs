using System;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
    /// <summary>
    /// The base of the profile shapes: the parameters that the shape's definition manager
    /// (ProfileDefinition) evaluates into a ProfileShape. Used as a path, a profile runs along
    /// its contour (PathManagerFromProfile).
    /// </summary>
    [Serializable]
    public abstract class ProfileShapeBase : IProfileShape
    {
        public abstract IDefinitionManager ProfileDefinition { get; }

        public virtual IDefinitionManager PathDefinition { get { return PathManagerFromProfile.Instance; } }

        /// <summary>
        /// idx -2 is the whole profile, -1 its contour and 0, 1, ... its holes. A shape that keeps
        /// no smoothing of its own ignores the change.
        /// </summary>
        public virtual void ChangeSmoothing(int idx, SmoothingTechnique smoothingTechnique) { }

        public void ChangeSmoothing(SmoothingTechnique smoothingTechnique)
        {
            ChangeSmoothing(-2, smoothingTechnique);
        }

        public virtual void Accept(IProfileShapeVisitor visitor)
        {
            visitor.Visit(this);
        }

        public virtual bool TryReverse()
        {
            return false;
        }

        public abstract IProfileShape Duplicate(DuplicationContext context);

        object IDuplicatable.Duplicate(DuplicationContext context)
        {
            return Duplicate(context);
        }
    }
}
