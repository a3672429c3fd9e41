namespace HDialogsDataModels
{
    /// <summary>The model of a drawing that the drawing editor edits.</summary>
    public interface IHN_DrawingModel
    {
    }
}
