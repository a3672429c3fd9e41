using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
    public static class P3PUtils
    {
        /// <summary>
        /// The camera that shows the world point nearest to the screen position, on a canvas of the
        /// given size; null when there is none.
        /// </summary>
        public static PerspectiveCamera GetBestSolution(IEnumerable<PerspectiveCamera> cameras, Vect2 screenPosition, Vect3 worldPosition, ICanvasBase canvas)
        {
            return cameras
                .OrderBy(camera => Vect2.Distance(ProjectWith(camera, worldPosition, canvas), screenPosition))
                .FirstOrDefault();
        }

        private static Vect2 ProjectWith(PerspectiveCamera camera, Vect3 worldPosition, ICanvasBase canvas)
        {
            var probe = camera.DuplicateMe();
            probe.RenderData = null;
            var renderData = new RenderData { Width = canvas.Width, Height = canvas.Height, Camera = probe };
            return renderData.ProjectToViewport((Vect3F) worldPosition);
        }
    }
}
