/*
 * Static helpers for photo matching: a transform that keeps screen points aligned with a
 * letterboxed image after a resize, a size clamped to the texture limit, and a factory that builds
 * a controller from a photo placement.
 */
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching {
    public static class PhotoMatchingUtils {
        public static CompositeTransform2D GetLetterBoxResizingTransform( Vect2 oldSize, Vect2 newSize, Vect2 letterBoxSize ) {
            // The container is first fitted to the old size, and its fit into the new size then
            // gives the scale.
            letterBoxSize = BaseMath.FitInSize( oldSize, letterBoxSize );
            double scale = BaseMath.GetSizeFittingScale( newSize, letterBoxSize );
            // Centers the scaled old area inside the new size. Old (100,50), scale 2, new
            // (300,200): translation = 0.5*((-200,-100)+(300,200)) = (50,50).
            Vect2 translation = 0.5 * ( -oldSize * scale + newSize );
            // order of tranforms for feedback points: reshape -> image resample -> move to center
            return new CompositeTransform2D( scale, 0, translation );
        }
        public static Vect2 GetAlignedMaxSize(this IRenderer renderer) {
            var image = renderer.BackgroundImage;
            // The background image size takes priority over the renderer size.
            var size = (image != null) ? new Vect2( image.Width, image.Height ) : renderer.Size();
            // constrain image to device limits
            return BaseMath.FitInSize( renderer.Device.GraphicsCapabilities.MaxTextureWidthHeight, size );
        }

        public static PhotoMatchingController17 CreateController(this PhotoPlacement placement, PhotoMatchingToolSettings settings) {
            // The controller uses the placement's camera transform as its canvas and shares the
            // placement's control point array.
            return new PhotoMatchingController17(settings, placement.CameraTransform, placement.ControlPoints );
        }
    }
}
