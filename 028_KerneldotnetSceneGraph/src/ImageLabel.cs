namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A textured label drawn over the scene.
    /// </summary>
    public class ImageLabel : GraphElement
    {
        public unsafe ImageLabel(global::SceneGraph.ImageLabel* pointer)
            : base((global::SceneGraph.GraphElement*)pointer)
        {
        }

        /// <summary>
        /// Shows the texture on the label.
        /// </summary>
        public unsafe void SetTexture(Texture texture)
        {
            Module1.ImageLabel_SetTexture((global::SceneGraph.ImageLabel*)pointer, (global::SceneGraph.Texture*)texture.ToPointer());
        }
    }
}
