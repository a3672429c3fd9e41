/*
 * Describes adding a workplane node with its large and small grid colors. It derives directly from
 * AddNodePC rather than the 2D or 3D variants. The constructor reads the colors and stores a copy
 * of the node's workplane, and Execute forwards to the acceptor.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.Geometry;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddWorkplaneCommand : AddNodePC
    {
        public WorkPlane WorkPlane {get;}
        public Vect4F LargeGridColor {get;}
        public Vect4F SmallGridColor {get;}

        public AddWorkplaneCommand(TraversalContext traversalContext, SceneGraph.VisualWorkplane visualWorkplane) : base(traversalContext, visualWorkplane)
        {
            // The node's step colors are exposed here under grid-color names.
            LargeGridColor = visualWorkplane.LargeStepColor;
            SmallGridColor = visualWorkplane.SmallStepColor;
            // Stores the result of WorkPlane.Copy(); ChangeWorkplaneCommand, by contrast, stores
            // the node's workplane reference directly.
            WorkPlane = visualWorkplane.WorkPlane.Copy();
        }


        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
