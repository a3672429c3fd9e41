namespace Kernel.StaticConstruction.FrameworkHelper
{
    public partial class SceneDrawHelper
    {
        public unsafe SceneDrawHelper(Kernel.dotnet.HN_Scene scene)
        {
            _scene = scene;
            _nativeScene = (NativeScene*)NativeMemory.New(16UL);
        }

        /// <summary>
        /// Hands the statics geometry to the native scene, which draws it into the scene.
        /// </summary>
        private unsafe void DrawGeometry(H_StaticsObject* statics)
        {
            ModelWrapper.Module1.oby(_nativeScene, statics);
        }
    }
}
