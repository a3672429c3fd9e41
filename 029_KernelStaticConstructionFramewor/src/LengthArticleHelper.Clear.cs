namespace Kernel.StaticConstruction.FrameworkHelper
{
    public unsafe partial class LengthArticleHelper
    {
        /// <summary>
        /// Lets go of the article group and the database condition.
        /// </summary>
        private void Clear()
        {
            if (_inertieArtGr != null)
            {
                NativeMemory.Delete(_inertieArtGr, 1UL);
                _inertieArtGr = null;
            }
            if (_condCLA != null)
            {
                NativeMemory.Delete(_condCLA, 1UL);
                _condCLA = null;
            }
        }
    }
}
