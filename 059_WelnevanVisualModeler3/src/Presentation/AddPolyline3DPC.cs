/*
 * Describes adding a styled 3D polyline with color, line style and dash length. Points are copied
 * as the node holds them, while the reference direction is moved through WorldTransform without
 * translation. Execute forwards the command to the acceptor.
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
    public class AddPolyline3DPC : Add3DNodePC
    {
        /// <summary>
        /// Unlike most commands here, these are public readonly fields rather than get-only
        /// properties.
        /// </summary>
        public readonly Vect3F[] Points;
        public readonly Vect4F Color;
        public readonly Vect3F ReferenceDir;
        public readonly LineStyle Style;
        public readonly float DashLength;

        public AddPolyline3DPC(TraversalContext context, Polyline3D polyline) : base(context, polyline)
        {
            Points = polyline.Points;
            Color = polyline.Color;
            Style = polyline.Style;
            // As a direction, the reference vector is transformed without the translation part;
            // the points above get no transform here.
            ReferenceDir = WorldTransform.AffineTransformWithoutTranslation(polyline.ReferenceDir);
            DashLength = polyline.DashLength;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
