using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// Joins the 3D views of project elements to the scene: a view's visual object is marked with
    /// the view (so any node below it leads back to the view and its project element), and, when the
    /// view lets the manager place it, is put into the world group of its view type.
    /// </summary>
    public class ViewManager
    {
        private const string ViewKey = "View3D";

        private readonly Dictionary<ulong, VisualGroup> _worlds = new Dictionary<ulong, VisualGroup>();

        public ViewManager(VisualScene scene)
        {
            Scene = scene;
        }

        public VisualScene Scene { get; }

        public void AddView(IView3D view)
        {
            var visualObject = view.VisualObject;
            visualObject.Data[ViewKey] = view;
            if (view.ManagesObjectPlacement && visualObject.Parent == null)
                GetWorld(view.TypeUL).Add(visualObject);
        }

        public void RemoveView(IView3D view)
        {
            var visualObject = view.VisualObject;
            if (visualObject == null)
                return;
            visualObject.Data.Remove(ViewKey);
            VisualGroup world;
            if (_worlds.TryGetValue(view.TypeUL, out world))
                world.Remove(visualObject);
        }

        /// <summary>
        /// The world groups of the view types that share a bit with viewTypes.
        /// </summary>
        public IList<VisualGroup> GetWorlds(ulong viewTypes)
        {
            return _worlds.Where(w => (w.Key & viewTypes) != 0).Select(w => w.Value).ToList();
        }

        public VisualGroup GetWorld(ulong viewType)
        {
            VisualGroup world;
            if (!_worlds.TryGetValue(viewType, out world))
            {
                _worlds[viewType] = world = new VisualGroup();
                Scene.Add(world);
            }
            return world;
        }

        /// <summary>
        /// The view of the nearest node, from the given one up to the root, that shows a view.
        /// </summary>
        public static IView3D GetView(VisualNode node)
        {
            return Views(node).FirstOrDefault();
        }

        public static ProjectElement GetProjectElement(VisualNode node)
        {
            return GetView(node)?.ProjectElement;
        }

        /// <summary>
        /// The project element of type T whose view holds the node, the nearest one first.
        /// </summary>
        public T GetProjectElement<T>(VisualNode node) where T : ProjectElement
        {
            return Views(node).Select(v => v.ProjectElement).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The project element of type T that the ray meets first.
        /// </summary>
        public T PickProjectElement<T>(RayF ray, ICamera camera, bool ignoreVisibilityProperty = false) where T : ProjectElement
        {
            return Scene.Pick(ray, camera, ignoreVisibilityProperty)
                .Select(hit => GetProjectElement<T>(hit.First()))
                .FirstOrDefault(element => element != null);
        }

        private static IEnumerable<IView3D> Views(VisualNode node)
        {
            for (; node != null; node = node.Parent)
            {
                object view;
                if (node.Data.TryGetValue(ViewKey, out view))
                    yield return (IView3D) view;
            }
        }
    }
}
