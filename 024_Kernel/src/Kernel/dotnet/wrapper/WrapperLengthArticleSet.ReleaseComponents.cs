namespace Kernel.dotnet.wrapper
{
    public partial class LengthArticleSet
    {
        /// <summary>
        /// Releases the wrappers this set built; the lists stay.
        /// </summary>
        public void ReleaseComponents()
        {
            if (_supplierAddress != null)
            {
                _supplierAddress.Release();
            }
            if (_surfaceFinish != null)
            {
                _surfaceFinish.Release();
            }
        }
    }
}
