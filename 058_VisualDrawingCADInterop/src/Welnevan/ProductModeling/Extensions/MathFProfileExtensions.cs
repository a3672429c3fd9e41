/*
 * Extensions that tie CAD hatches to the product-modeling library and its profile shapes. One
 * builds a profile shape from a hatch, two handle mirrored transforms of polyline vertices, and
 * one registers the hatch-based profile managers with a library.
 */
using Welnevan.DebugUtils;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using WW.Cad.Model.Entities;
using WW.Math;
using VisualDrawing.CADInterop;

// ReSharper disable once CheckNamespace
namespace Welnevan.ProductModeling.Extensions
{
    public static class MathFProfileExtensions
    {
        public static ProfileShape CreateProfileShapeFromDxfHatch(this ILibrary library, DxfHatch hatch, IArcSegmentationStrategy segmentationStrategy)
        {
            Expect.ArgShouldNotBeNull(hatch, "hatch");
            Expect.ArgShouldNotBeNull(segmentationStrategy, "segmentationStrategy");

            // The segmentator is run on this one hatch only, and its result is then read back by
            // the hatch's handle.
            var outliner = new EntitySegmentator(segmentationStrategy) {Filter = DxfEntityFilter.Hatch};
            hatch.Accept(outliner);

            var result = outliner.Profiles[hatch.Handle].EvaluateProfile(library);
            // The evaluated profile is triangulated here, before it is returned, whenever the
            // shape needs it.
            result.TriangulateOnNeed();
            return result;
        }

        public static bool FlipsOrientation(this Matrix4D transform)
        {
            // A negative determinant of the upper-left 2×2 block means a mirror in the XY plane;
            // scaling X by -1 gives -1·1 - 0 = -1, so the result is true.
            return transform.M00*transform.M11 - transform.M01*transform.M10 < 0;
        }

        public static DxfLwPolyline.Vertex TransformMe(this DxfLwPolyline.Vertex vertex, Matrix4D transform)
        {
            // The vertex is copied, so the input vertex is left unchanged.
            var copy = new DxfLwPolyline.Vertex();
            copy.CopyFrom(vertex);
            copy.Position = transform.Transform(copy.Position);
            if (transform.FlipsOrientation())
            {
                // The bulge sign encodes arc direction, and a mirror reverses that direction, so
                // the sign must flip to keep the same curve.
                copy.Bulge = -copy.Bulge;
            }
            return copy;
        }

        public static void RegisterCadLibManagers(this ILibrary library)
        {
            // Both managers must be registered before the library can build shapes from
            // hatch-based profile parameters.
            library.Register<DxfHatchProfileManager>();
            library.Register<SkinnedDxfHatchProfileShape.Manager>();
        }
    }
}
