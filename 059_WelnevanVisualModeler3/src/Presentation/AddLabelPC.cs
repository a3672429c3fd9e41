/*
 * Builds a serializable command for adding a text label as a 2D node, with the Add2DNodePC base
 * given the context, the label and an optional spatial position. The constructor copies text,
 * font, scalability and positioning origin from the label, keeps the caller's x-direction override
 * as given, and resolves a single material from the label's appearance. Execute hands the command
 * to the acceptor.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddLabelPC : Add2DNodePC
    {
        public string Text {get;}
        public string FontId {get;}
        public VisualMaterial Material {get;}
        public PositioningOrigo PositioningOrigo {get;}
        /// <summary>
        /// Null when the caller passes no override; it is taken from the constructor argument, not
        /// from the label.
        /// </summary>
        public Vect3F? XDirOverload
        {
            get;
        }

        public bool IsScalable
        {
            get;
        }

        public AddLabelPC(TraversalContext context, SceneGraph.Label label, Vect3F? spatialPosition, Vect3F? xDirOverload) : base(context, label, spatialPosition)
        {
            Text = label.Text;
            FontId = label.FontId;
            XDirOverload = xDirOverload;
            IsScalable = label.IsScalable;

            // The material is resolved against the traversal context, so it depends on the
            // context's state when the command is built.
            Material = label.Appearance.GetSingleMaterialValue(context);
            PositioningOrigo = label.PositioningOrigo;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
