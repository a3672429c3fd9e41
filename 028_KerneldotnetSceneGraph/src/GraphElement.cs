using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A node of the native scene graph, with the program object it shows and its child nodes.
    /// </summary>
    public class GraphElement : NativeObject
    {
        /// <summary>
        /// The program object (a wireframe vertex, edge or face) this node shows.
        /// </summary>
        protected object mWireframeRef;

        private readonly List<GraphElement> _children = new List<GraphElement>();

        public unsafe GraphElement(global::SceneGraph.GraphElement* pointer)
            : base((HP_Blob*)pointer)
        {
        }

        /// <summary>
        /// A new empty group node.
        /// </summary>
        public unsafe GraphElement()
            : this(Module1.GraphElement_New())
        {
        }

        private unsafe global::SceneGraph.GraphElement* Native
        {
            get { return (global::SceneGraph.GraphElement*)pointer; }
        }

        public object WireframeRef
        {
            get { return mWireframeRef; }
            set { mWireframeRef = value; }
        }

        public List<GraphElement> Children
        {
            get { return _children; }
        }

        public unsafe bool Visible
        {
            get { return Module1.GraphElement_GetVisible(Native); }
            set { Module1.GraphElement_SetVisible(Native, value); }
        }

        public unsafe mat4 Transform
        {
            get { return Module1.GraphElement_GetTransform(Native); }
            set { Module1.GraphElement_SetTransform(Native, value); }
        }

        public unsafe bool is_nullptr()
        {
            return pointer == null;
        }

        /// <summary>
        /// Whether a ray pick can hit the node.
        /// </summary>
        public unsafe bool Pickable
        {
            get { return Module1.GraphElement_GetPickable(Native); }
            set { Module1.GraphElement_SetPickable(Native, value); }
        }

        /// <summary>
        /// The node's material; null gives it the default material back.
        /// </summary>
        public unsafe void SetMaterial(Material material)
        {
            material = material ?? new Material();
            Module1.GraphElement_SetMaterial(Native, material.Alpha, material.DiffuseColor, material.SpecularColor, material.Shininess);
        }

        /// <summary>
        /// Whether the element is drawn faded behind the others (hidden elements of the model).
        /// </summary>
        public unsafe bool IsBackground
        {
            get { return Module1.GraphElement_GetBackground(Native); }
            set { Module1.GraphElement_SetBackground(Native, value); }
        }

        /// <summary>
        /// Colours the node and all its children.
        /// </summary>
        public void RecursiveColor(vec3 color)
        {
            RecursiveColor(new vec4(color, 1f));
        }

        public unsafe void RecursiveColor(vec4 color)
        {
            Module1.GraphElement_SetColor(Native, color);
            foreach (GraphElement child in _children)
            {
                child.RecursiveColor(color);
            }
        }

        public unsafe void SetPosition(vec3 position)
        {
            Module1.GraphElement_SetPosition(Native, position);
        }

        /// <summary>
        /// Frees what the node built for drawing, and does the same for its children.
        /// </summary>
        public virtual unsafe void Postrender()
        {
            foreach (GraphElement child in _children)
            {
                child.Postrender();
            }
            Module1.GraphElement_Postrender(Native);
        }

        public unsafe void RecursiveUpdateBoundingBox()
        {
            foreach (GraphElement child in _children)
            {
                child.RecursiveUpdateBoundingBox();
            }
            Module1.GraphElement_UpdateBoundingBox(Native);
        }

        public override unsafe void Release()
        {
            Module1.GraphElement_Delete(Native);
            pointer = null;
        }
    }
}
