using Kernel.dotnet;

namespace HDialogsDataModels
{
    /// <summary>
    /// A drawing as the drawing editor shows it: its scene.
    /// </summary>
    public interface IHN_DrawingModel
    {
        HN_Scene GetScene();
    }
}
