using System;
using System.Collections.Generic;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Picking;
using Welnevan.MathF.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// An element a pick ray hit: the element, the distance along the ray and the point hit.
    /// </summary>
    public class Hit
    {
        public Hit(GraphElement element, float distance, vec3 position)
        {
            Element = element;
            Distance = distance;
            Position = position;
        }

        public GraphElement Element { get; private set; }

        /// <summary>The distance from the ray's origin.</summary>
        public float Distance { get; private set; }

        /// <summary>The point hit, in the scene's coordinates.</summary>
        public vec3 Position { get; private set; }

        /// <summary>
        /// The elements under the point of the view (in pixels), nearest first, through the
        /// scene's camera.
        /// </summary>
        public static List<Hit> FromScreen(Scene scene, Vect2F position)
        {
            Ray ray = scene.Camera.Cast(new System.Drawing.Point((int)Math.Round(position.x), (int)Math.Round(position.y)));
            List<Hit> hits = new List<Hit>();
            foreach (Tuple<GraphElement, float> hit in scene.DistPick(ray))
                hits.Add(new Hit(hit.Item1, hit.Item2, ray.Origin + ray.Direction.Normalized * hit.Item2));
            return hits;
        }

        /// <summary>The hits of a pick (elements and distances), without their points.</summary>
        public static List<Hit> FromList(List<Tuple<GraphElement, float>> picked)
        {
            return picked.ConvertAll(hit => new Hit(hit.Item1, hit.Item2, vec3.Zero));
        }
    }
}
