/*
 * Describes adding a 2D overlay polyline as a 2D node. The constructor takes the points, pen and
 * draw mode from the node, resolves one material from its appearance against the context, and
 * keeps the caller's optional x-direction override. The Add2DNodePC base receives the context,
 * node and optional spatial position, and Execute forwards to the acceptor.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class AddOverlayPolyLine2DPC : Add2DNodePC
    {
        public Vect2F[] Points {get;}
        public OverlayPen OverlayPen {get;}
        public DrawMode DrawMode {get;}
        public VisualMaterial Material {get;}

        /// <summary>
        /// Comes from the constructor argument, not from the node; null means no override was
        /// given.
        /// </summary>
        public Vect3F? XDirOverload
        {
            get;
        }


        public AddOverlayPolyLine2DPC(TraversalContext context, OverlayPolyLine2D overlayPolyLine2D, Vect3F? spatialPosition, Vect3F? xDirOverload) : base(context, overlayPolyLine2D, spatialPosition)
        {
            // Unlike the 3D overlay command, the full DrawMode is kept here rather than reduced to
            // a closed flag.
            Points = overlayPolyLine2D.Points;
            OverlayPen = overlayPolyLine2D.OverlayPen;
            DrawMode = overlayPolyLine2D.DrawMode;

            // Resolved through the traversal context, so the material depends on the context at
            // the moment of construction.
            Material = overlayPolyLine2D.Appearance.GetSingleMaterialValue(context);

            XDirOverload = xDirOverload;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
