namespace HDialogsDataModels
{
    /// <summary>A hatch model as the kernel keeps it in a handle slot.</summary>
    public interface IHN_HatchModel
    {
    }
}
