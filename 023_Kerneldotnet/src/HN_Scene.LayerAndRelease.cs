namespace Kernel.dotnet
{
    public partial class HN_Scene
    {
        /// <summary>
        /// Makes the layer the current one, the layer new drawing goes on.
        /// </summary>
        public void SetLayer(Layer.HN_Layer layer)
        {
            this._currentLayer = layer;
        }

        /// <summary>
        /// Lets go of the native scene and frees the scene callback; a second call does nothing.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (this._sceneCallback != null)
            {
                Module1.delete(this._sceneCallback);
                this._sceneCallback = null;
            }
            if (this._scene != null)
            {
                Module1.delete(this._scene);
                this._scene = null;
            }
        }
    }
}
