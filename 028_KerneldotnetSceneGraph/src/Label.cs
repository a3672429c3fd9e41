using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A text drawn in the scene.
    /// </summary>
    public class Label : GraphElement
    {
        public unsafe Label(global::SceneGraph.Label* pointer)
            : base((global::SceneGraph.GraphElement*)pointer)
        {
        }

        public unsafe Label(string text)
            : this(NewLabel(text))
        {
        }

        private static unsafe global::SceneGraph.Label* NewLabel(string text)
        {
            fixed (char* chars = text)
            {
                return Module1.Label_New(chars);
            }
        }

        /// <summary>
        /// The width and height of the text in the label's own units.
        /// </summary>
        public unsafe vec2 BoundingRect
        {
            get { return Module1.Label_BoundingRect((global::SceneGraph.Label*)pointer); }
        }

        public float Width
        {
            get { return BoundingRect.x; }
        }

        public float Height
        {
            get { return BoundingRect.y; }
        }
    }
}
