using System;
using System.Collections.Generic;
using Kernel.dotnet.SceneGraph.Picking;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The native scene: its graph under Root, its camera, rendering and picking.
    /// </summary>
    public class Scene : NativeObject, ISceneReleasable
    {
        private Camera _camera;

        private readonly GraphElement _root;

        public unsafe Scene(global::SceneGraph.Scene* pointer)
            : base((HP_Blob*)pointer)
        {
            _root = new GraphElement(Module1.Scene_Root(pointer));
        }

        public unsafe Scene()
            : this(Module1.Scene_New())
        {
        }

        private unsafe global::SceneGraph.Scene* Native
        {
            get { return (global::SceneGraph.Scene*)pointer; }
        }

        public GraphElement Root
        {
            get { return _root; }
        }

        public unsafe Camera Camera
        {
            get { return _camera; }
            set
            {
                _camera = value;
                Module1.Scene_SetCamera(Native, value == null ? null : (global::SceneGraph.Camera*)value.ToPointer());
            }
        }

        /// <summary>
        /// The native device that DirectX rendering draws with.
        /// </summary>
        public static unsafe void SetDevicePtr(SharpDX.Direct3D11.Device device)
        {
            Module1.Scene_SetDevicePtr((void*)device.NativePointer);
        }

        /// <summary>
        /// Marks the element to be drawn again.
        /// </summary>
        public unsafe void Invalidate(GraphElement element)
        {
            Module1.Scene_Invalidate(Native, (global::SceneGraph.GraphElement*)element.ToPointer());
        }

        public unsafe void PrerenderGL()
        {
            Module1.Scene_PrerenderGL(Native);
        }

        public unsafe void RenderGL()
        {
            Module1.Scene_RenderGL(Native);
        }

        public unsafe void PrerenderDX()
        {
            Module1.Scene_PrerenderDX(Native);
        }

        public unsafe void RenderDX(SharpDX.Direct3D11.DeviceContext context)
        {
            Module1.Scene_RenderDX(Native, (void*)context.NativePointer);
        }

        /// <summary>
        /// Brings the bounding boxes of the whole graph up to date.
        /// </summary>
        public void updateBB()
        {
            _root.RecursiveUpdateBoundingBox();
        }

        /// <summary>
        /// Frees what the graph built for drawing.
        /// </summary>
        public void Postrender()
        {
            _root.Postrender();
        }

        /// <summary>
        /// The visible elements the ray hits, each with the distance of the hit, nearest first.
        /// </summary>
        public List<Tuple<GraphElement, float>> DistPick(Ray ray)
        {
            List<Tuple<GraphElement, float>> hits = new List<Tuple<GraphElement, float>>();
            collectHits(_root, ray, hits);
            hits.Sort((a, b) => a.Item2.CompareTo(b.Item2));
            return hits;
        }

        /// <summary>
        /// The visible elements the ray hits, nearest first.
        /// </summary>
        public List<GraphElement> Pick(Ray ray)
        {
            return DistPick(ray).ConvertAll(hit => hit.Item1);
        }

        /// <summary>
        /// The visible, pickable elements in the volume: with boxing, those wholly inside it,
        /// otherwise those it touches.
        /// </summary>
        public List<GraphElement> Pick(Pyramid volume, bool boxing)
        {
            List<GraphElement> hits = new List<GraphElement>();
            collectHits(_root, volume, boxing, hits);
            return hits;
        }

        private static unsafe void collectHits(GraphElement element, Pyramid volume, bool boxing, List<GraphElement> hits)
        {
            if (!element.Visible)
            {
                return;
            }
            if (element.Pickable && Module1.GraphElement_InVolume((global::SceneGraph.GraphElement*)element.ToPointer(), (global::SceneGraph.Pyramid*)volume.ToPointer(), boxing))
            {
                hits.Add(element);
            }
            foreach (GraphElement child in element.Children)
            {
                collectHits(child, volume, boxing, hits);
            }
        }

        private static unsafe void collectHits(GraphElement element, Ray ray, List<Tuple<GraphElement, float>> hits)
        {
            if (!element.Visible)
            {
                return;
            }
            float distance;
            if (element.Pickable && Module1.GraphElement_Intersect((global::SceneGraph.GraphElement*)element.ToPointer(), ray.Origin, ray.Direction, out distance))
            {
                hits.Add(Tuple.Create(element, distance));
            }
            foreach (GraphElement child in element.Children)
            {
                collectHits(child, ray, hits);
            }
        }

        public override unsafe void Release()
        {
            _root.Release();
            Module1.Scene_Delete(Native);
            pointer = null;
        }
    }
}
