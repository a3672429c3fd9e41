namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// The 3D framework that a FrameworkBuilder builds: it frees its wireframe model objects and
    /// generates its dimensions.
    /// </summary>
    public interface IFramework
    {
        void FreeWireframeModelObjects();

        DimensionInfo GenerateDimensions();
    }
}
