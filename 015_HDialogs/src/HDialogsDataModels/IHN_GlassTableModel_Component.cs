using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace HDialogsDataModels
{
    /// <summary>
    /// One layer of a glass/panel composition. ThicknessExpression is the thickness as the user
    /// writes it ("@" fills the rest of the layer's group); Thickness is its value in mm.
    /// </summary>
    public interface IHN_GlassTableModel_Component : INotifyPropertyChanged
    {
        string Name { get; set; }
        double Thickness { get; set; }
        string ThicknessExpression { get; set; }
        bool IsExtended { get; set; }
        COMPONENT_EXTENSION_TYPE SelectedExtensionType { get; set; }
        Dictionary<COMPONENT_EXTENSION_TYPE, string> ExtensionTypes { get; set; }
        IHN_MaterialModel Material { get; }
        IHN_DbIdModel ColorDbId { get; }
        Color Color { get; set; }
        Color PickedColor { get; set; }
        Color ExternalColor { get; set; }
        bool UseExternalColor { get; set; }
    }
}
