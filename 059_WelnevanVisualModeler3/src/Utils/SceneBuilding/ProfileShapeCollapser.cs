/*
 * Flattens a profile-shape tree in which a leaf is wrapped by transform-only layers into one
 * TransformedShape around a duplicate of that leaf. Collapse resets the transform stack and starts
 * the visit. Each wrapper pushes its non-identity planar transform and descends to its base.
 * FoundLeaf then combines the stack with Simplify and stores the outcome in LastResult.
 */
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Utils.SceneBuilding {
    public class ProfileShapeCollapser : IProfileShapeVisitor {
        public IProfileShape LastResult { get; private set; }

        /// <summary>
        /// LastResult starts as the root, so a root that is itself a leaf is returned unchanged.
        /// </summary>
        public void Collapse(IProfileShape originalRoot) {
            LastResult = originalRoot;
            _currentChain = new Transform2DStack();
            originalRoot.Accept(this);
        }

        public void Visit(RectangleShape rectangle) {
            FoundLeaf(rectangle);
        }

        public void Visit(ProfileShapeBase profile) {
            FoundLeaf(profile);
        }

        public void Visit(ProfileShape profile) {
            FoundLeaf(profile);
        }

        public void Visit(ModifiedShape modifiedProfile) {
            if (modifiedProfile.Modifiers.IsTransformOnly) {
                if (!modifiedProfile.Modifiers.PlanarTransformations.IsIdentity) {
                    _currentChain.Push(modifiedProfile.Modifiers.PlanarTransformations);
                }

                modifiedProfile.BaseProfile.Accept(this);
                return;
            }

            throw new System.NotImplementedException("Later...");
        }

        public void Visit(TransformedShape transformedShape) {
            if (!transformedShape.Transform.IsIdentity) {
                // The transform is duplicated through _duplicationCtx before it is pushed, while
                // modifier transforms are pushed as they are.
                _currentChain.Push((Transform2D)transformedShape.Transform.Duplicate(_duplicationCtx));
            }
            transformedShape.BaseProfile.Accept(this);
        }

        public void Visit(CircleShape circle) {
            FoundLeaf(circle);
        }

        public void Visit(EllipseShape ellipse) {
            FoundLeaf(ellipse);
        }

        private void FoundLeaf(IProfileShape leaf) {
            if (ReferenceEquals(leaf, LastResult)) {
                return;
            }

            IProfileShape dup = leaf.DuplicateMe(null);
            Transform2D chain = _currentChain.Simplify();

            // An identity chain under a TransformedShape root yields the root's base profile
            // instead of wrapping the leaf in an identity transform.
            if (chain.IsIdentity && LastResult is TransformedShape ts) {
                LastResult = ts.BaseProfile;
                return;
            }

            LastResult = new TransformedShape(dup, chain);
        }

        private Transform2DStack _currentChain;
        private readonly DuplicationContext _duplicationCtx = new DuplicationContext(null, null, null);
    }
}
