namespace Kernel.dotnet
{
    public partial class HN_SelectionManager
    {
        /// <summary>
        /// Lets go of the native scene; a second call does nothing.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            if (this._scene != null)
            {
                Module1.delete(this._scene);
                this._scene = null;
            }
        }
    }
}
