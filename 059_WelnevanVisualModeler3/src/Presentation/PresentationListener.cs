using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using static Welnevan.VisualModeler3.SceneGraph.Dimension;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using DrawMode = Welnevan.VisualModeler3.Appearance.DrawMode;
using Texture = Welnevan.VisualModeler3.Presentation.Texture;

using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Purpose of this class is to translate calls from the 
    ///     SceneObject
    /// hierarchy to product commands. This class will encapsulate any product
    /// command structure known so far.
    /// 
    /// Any call to *.ProductCommands classes shall only come via the methods 
    /// defined here!
    /// </summary>
    public class PresentationListener
    {
        /// <summary>
        /// Commands are created by the factory and handed to the adapter; both can be swapped
        /// through the constructor.
        /// </summary>
        public IPresentationAdapter PresentationAdapter {get; protected set;}
        public IPresentationCommandFactory PresentationCommandFactory {get; protected set;}

        /// <summary>
        /// Builds a listener that hands commands straight to a local renderer, using the default
        /// command factory.
        /// </summary>
        public static PresentationListener CreateLocal(IRenderer renderer)
        {
            return new PresentationListener(new LocalPresentationAdapter(renderer), new DefaultPresentationCommandFactory());
        }

        public PresentationListener(IPresentationAdapter presentationAdapter, IPresentationCommandFactory presentationCommandFactory)
        {
            PresentationAdapter = presentationAdapter;
            PresentationCommandFactory = presentationCommandFactory;
        }

        /// <summary>
        /// Leaves both properties null, for subclasses that set them through the protected setters.
        /// </summary>
        protected PresentationListener()
        {
        }
    }
}
