/*
 * Describes the addition of a single 3D line segment. The constructor copies start, end and color
 * from the line node, with the Add3DNodePC base built from the same context and node, and Execute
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
    public class AddLine3DPC : Add3DNodePC
    {

        public Vect3F Start {get;}
        public Vect3F End {get;}
        public Vect4F Color {get;}

        /// <summary>
        /// The endpoints are taken as the node holds them; no world transform is applied in this
        /// class.
        /// </summary>
        public AddLine3DPC(TraversalContext context, SceneGraph.Line3D line) : base(context, line)
        {
            Start = line.Start;
            End = line.End;
            Color = line.Color;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
