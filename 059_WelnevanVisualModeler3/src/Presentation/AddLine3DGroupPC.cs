/*
 * Describes the addition of a group of 3D line points drawn in one color. The constructor takes
 * both from the group node and leaves the shared node data to the Add3DNodePC base, and Execute
 * forwards to the acceptor.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddLine3DGroupPC : Add3DNodePC
    {

        public Vect3F[] Points {get;}
        public Vect4F Color {get;}

        public AddLine3DGroupPC(TraversalContext context, SceneGraph.Line3DGroup lineGroup) : base(context, lineGroup)
        {
            // The array from the node's Points is stored without copying here.
            Points = lineGroup.Points;
            Color = lineGroup.Color;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
