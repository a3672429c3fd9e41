using Kernel.dotnet.SceneGraph;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// The scene group that holds the framework's wireframe drawing. While it may not be released,
    /// releasing the scene leaves it alone; the framework allows it when it is disposed.
    /// </summary>
    public class StaticView3DGroup : GraphElement
    {
        private bool _canBeReleased;

        public StaticView3DGroup(bool canBeReleased)
        {
            _canBeReleased = canBeReleased;
        }

        public void SetCanBeReleased(bool canBeReleased)
        {
            _canBeReleased = canBeReleased;
        }

        public override void Release()
        {
            if (_canBeReleased)
            {
                base.Release();
            }
        }
    }
}
