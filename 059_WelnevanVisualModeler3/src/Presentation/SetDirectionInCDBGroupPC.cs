/*
 * Carries one reference direction within a camera-direction-based group. The direction is
 * converted by the traversal context's current 3D transform and stored as a unit vector. Execute
 * forwards to the acceptor.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class SetDirectionInCDBGroupPC : PresentationCommand
    {
        public Vect3F ReferenceDirection {get;}

        public SetDirectionInCDBGroupPC(TraversalContext context, Vect3F referenceDirection) : base()
        {
            // The direction is transformed without translation, normalized and cast to Vect3F. For
            // example, (0,0,2) under a uniform scale by 3 gives (0,0,6) and then (0,0,1).
            ReferenceDirection = (Vect3F)context.TransformStack3D.CurrentProduct.AffineTransformWithoutTranslation(referenceDirection).Normalized;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
