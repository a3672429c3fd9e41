using System.ComponentModel;
using System.Drawing;

namespace HDialogsDataModels
{
    /// <summary>
    /// Material of a composition layer. Weight is the layer's weight in kg/m² (the compositions
    /// table shows it under that heading); ParentType is the material group the layer's material
    /// list is taken from.
    /// </summary>
    public interface IHN_MaterialModel : INotifyPropertyChanged
    {
        string MaterialId { get; set; }
        string Name { get; set; }
        double Weight { get; set; }
        int ParentType { get; set; }
        Bitmap GetBitmap();
    }
}
