using Kernel.dotnet;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public unsafe partial class StaticLengthArticle
    {
        /// <summary>
        /// Makes the scene that shows the article's section anew (drawn by the native renderer).
        /// </summary>
        private void RefreshScene()
        {
            CallNativeDestructorInternal();
            _nativeScene = (NativeScene*)NativeMemory.New(16UL);
            _scene = new HN_Scene();
        }
    }
}
