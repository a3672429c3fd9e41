/*
 * Describes adding a 3D overlay polyline. The constructor copies the points and pen, reduces the
 * node's draw mode to a closed flag, and resolves one material from the node's appearance against
 * the context. The Add3DNodePC base takes the same context and node, and Execute forwards to the
 * acceptor.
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
    public class AddOverlayPolyLine3DPC : Add3DNodePC
    {
        public Vect3F[] Points {get;}
        public bool IsClosed {get;}
        public OverlayPen OverlayPen {get;}
        public VisualMaterial Material {get;}

        public AddOverlayPolyLine3DPC(TraversalContext context, OverlayPolyLine3D overlayPolyLine3D) : base(context, overlayPolyLine3D)
        {
            Points = overlayPolyLine3D.Points;
            // Only DrawMode.Closed gives true; every other draw mode is recorded as an open
            // polyline, and the mode itself is not kept.
            IsClosed = overlayPolyLine3D.DrawMode == DrawMode.Closed;
            OverlayPen = overlayPolyLine3D.OverlayPen;

            Material = overlayPolyLine3D.Appearance.GetSingleMaterialValue(context);
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
