using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A text drawn in the scene (ids, numbers, thicknesses), measured in scene units.
    /// </summary>
    public class Label : GraphElement
    {
        public unsafe Label(string text)
            : base(Module1.Label_New(text))
        {
            Text = text;
        }

        public string Text { get; }

        public unsafe float Width
        {
            get { return Module1.Label_GetWidth((global::SceneGraph.GraphElement*)ToPointer()); }
        }

        /// <summary>
        /// The width and height of the text.
        /// </summary>
        public vec2 BoundingRect
        {
            get { return new vec2(Width, Height); }
        }

        public unsafe float Height
        {
            get { return Module1.Label_GetHeight((global::SceneGraph.GraphElement*)ToPointer()); }
        }
    }
}
