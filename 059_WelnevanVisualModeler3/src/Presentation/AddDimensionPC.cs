/*
 * Captures a dimension node as a serializable command for the presentation side. The constructor
 * copies the node's endpoints, text, font, color, ending style and text flags into get-only
 * properties, and the Add3DNodePC base takes the same context and node. Execute passes the command
 * to the acceptor.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using static Welnevan.VisualModeler3.SceneGraph.Dimension;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddDimensionPC : Add3DNodePC
    {

        public Vect3F Start {get;}
        public Vect3F End {get;}
        public string Text {get;}
        public string FontId {get;}
        public Vect4F Color {get;}
        public DimensionEndingStyle EndingStyle {get;}
        public bool ForceTextHorizontality {get;}
        public bool IsTextScalable {get;}

        /// <summary>
        /// Values are read from the node once, here; the get-only properties cannot change
        /// afterwards.
        /// </summary>
        public AddDimensionPC(TraversalContext context, Dimension dimension) : base(context, dimension)
        {
            Start = dimension.Start;
            End = dimension.End;
            Text = dimension.Text;
            FontId = dimension.FontId;
            Color = dimension.Color;
            EndingStyle = dimension.EndingStyle;
            ForceTextHorizontality = dimension.ForceTextHorizontality;
            IsTextScalable = dimension.IsTextScalable;
        }

        /// <summary>
        /// Because this has the static type AddDimensionPC, overload resolution picks the
        /// acceptor's Accept overload that best matches this class.
        /// </summary>
        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }

    }
}
