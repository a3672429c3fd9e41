/*
 * Adds the visual modeler's types to a library: its manager types and its material document
 * definition.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Extensions;
using Welnevan.VisualModeler3.Appearance.Content;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.Primitives.DebugEntities;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Shapes;

namespace Welnevan.VisualModeler3
{
    public static class VisualModelerExtensions
    {
        /// <summary>
        /// Registers the profile and path managers first, then the primitive, shape, import, debug
        /// and parametric-element managers, grouped into several `Register` calls.
        /// </summary>
        public static void RegisterVisualModelerManagers(this ILibrary library)
        {
            library.RegisterProfileAndPathManagers();
            library.Register<FaceManager, BlockManager, PrismManager, RevolveManager, SphereManager, TubeManager,
                PyramidManager>();
            library.Register<TruncatedPrismManager>();
            library.Register<CuboidManager>();
            library.Register<CutPrimitiveManager>();
            library.Register<MeshNormalVisualizerManager>();
            library.Register<ImportedPrimitiveManager, H3DImportManager>();
            library.Register<ParametricObjectElementManager>();
            library.Register<RectangleManager, PolyManager, QuadrilateralGridManager>();
        }

        /// <summary>
        /// Passes `searchPattern` on unchanged to `MaterialDocumentDefinition.Register` for this
        /// library.
        /// </summary>
        public static void RegisterMaterialDocumentDefinition(this ILibrary library, string searchPattern)
        {
            MaterialDocumentDefinition.Register(library, searchPattern);
        }
    }
}
