/*
 * Records a 2D line node for the presentation side. The constructor copies the line's start, end
 * and color and passes the context, node and optional spatial position to the Add2DNodePC base,
 * and Execute forwards the command to the acceptor.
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
    public class AddLine2DPC : Add2DNodePC
    {

        public Vect2F Start {get;}
        public Vect2F End {get;}
        public Vect4F Color {get;}

        /// <summary>
        /// Start and End are copied unchanged from the line; this constructor applies no transform
        /// to them.
        /// </summary>
        public AddLine2DPC(TraversalContext context, SceneGraph.Line2D line, Vect3F? spatialPosition) : base(context, line, spatialPosition)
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
