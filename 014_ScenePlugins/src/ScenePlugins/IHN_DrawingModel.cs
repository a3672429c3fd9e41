using Kernel.dotnet;

namespace HDialogsDataModels
{
    /// <summary>The model of a drawing that the drawing editor edits: its scene.</summary>
    public interface IHN_DrawingModel
    {
        HN_Scene GetScene();
    }
}
