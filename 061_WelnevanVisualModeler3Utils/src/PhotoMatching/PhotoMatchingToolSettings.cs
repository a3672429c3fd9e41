/*
 * Holds the styling and tuning values for the photo matching tool, and builds overlay circles for
 * control points and overlay lines for feedback segments. The factory methods choose between
 * selected and unselected styling.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Modifiers;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.Shapes;
using Circle = Welnevan.VisualModeler3.Shapes.Circle;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching {
    public class PhotoMatchingToolSettings {
        public IAppearanceModifier SelectionModifier { get; set; } = new AppearanceModifierCollection( new IAppearanceModifier[] {
            new DiffuseColorModifier( new Vect3F( 0f, 0.8f, 0f ) ),
            new AlphaModifier( 0.8f )
        });


        /// <summary>
        /// The xyz components give the diffuse color and w gives the alpha in CreateFeedbackCircle;
        /// the same split applies to UnselectedControlPointColor.
        /// </summary>
        public Vect4F SelectedControlPointColor = new Vect4F( 0.15f, 0.95f, 1f, 0.65f );
        /// <summary>
        /// A selected point is drawn with radius 13 against 8 for an unselected one, so selection
        /// is visible from size as well as color.
        /// </summary>
        public double SelectedControlPointRadius = 13;
        public Vect4F UnselectedControlPointColor = new Vect4F( 0.35f, 0.65f, 0.7f, 1f );
        public double UnselectedControlPointRadius = 8;

        public double RotationSensitivity = 1E-3;
        public double ZoomSpeed = 6E-3;
        public double FeedbackLineSnapTolerance { get; set; } = 5;
        public OverlayPen FeedbackLinePen = new OverlayPen( 3f, PenStyle.Dashed, 1 );
        public OverlayPen SelectedFeedbackLinePen = new OverlayPen( 3f, PenStyle.Solid, 2 );
        /// <summary>
        /// The circle is placed at the given screen position through its transform translation;
        /// color, alpha and radius all follow the selected flag.
        /// </summary>
        internal VisualNode CreateFeedbackCircle( Vect2 position, bool selected = false ) {
            Vect4F styling = selected ? SelectedControlPointColor : UnselectedControlPointColor;
            return new Circle( selected?SelectedControlPointRadius:UnselectedControlPointRadius, 32,
                new VisualMaterial { DiffuseColor = styling.XYZ, Alpha = styling.w } ) {
                    Transform = { Translation = position }
                };
        }

        /// <summary>
        /// Selection switches both the pen (dashed to solid) and the material (dark blue to
        /// yellow).
        /// </summary>
        internal OverlayPolyLine2D CreateFeedbackLine(LineSegment2 lineSegment, bool selected = false) {
            return OverlayPolyLine2D.CreateLine(lineSegment, selected ? SelectedFeedbackLinePen : FeedbackLinePen, selected ? Materials.Yellow : Materials.DarkBlue );
        }
    }
}
