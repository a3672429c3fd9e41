namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A texture of the native scene, from raw pixel data.
    /// </summary>
    public class Texture : NativeObject
    {
        public unsafe Texture(global::SceneGraph.Texture* pointer)
            : base((HP_Blob*)pointer)
        {
        }

        /// <summary>
        /// A texture of the given size from its pixel bytes, bytesPerPixel bytes a pixel.
        /// </summary>
        public unsafe Texture(byte[] data, int bytesPerPixel, int width, int height)
            : this(NewTexture(data, bytesPerPixel, width, height))
        {
        }

        private static unsafe global::SceneGraph.Texture* NewTexture(byte[] data, int bytesPerPixel, int width, int height)
        {
            fixed (byte* bytes = data)
            {
                return Module1.Texture_New(bytes, bytesPerPixel, width, height);
            }
        }

        public override unsafe void Release()
        {
            Module1.Texture_Delete((global::SceneGraph.Texture*)pointer);
            pointer = null;
        }
    }
}
