using System.ComponentModel;
using System.Drawing;

namespace HDialogsDataModels
{
    /// <summary>
    /// Technical data: where the outer colour comes from (surface finish, colour id or a chosen
    /// colour), U-value data, spacer and armour class (indexes into their choice tables), glass flags.
    /// </summary>
    public interface IHN_GlassTableModel_TechnicalPart : INotifyPropertyChanged
    {
        bool UseSurfaceFinish { get; set; }
        IHN_DbIdExpressionModel SurfaceFinish { get; }
        bool UseColorId { get; set; }
        IHN_DbIdModel ColorId { get; }
        Color Color { get; set; }
        IHN_SolarFactorUwModel SolarFactorUw { get; }
        int SpacerType { get; set; }
        string SpacerTableChoiceCode { get; }
        int ArmourClass { get; set; }
        string ArmourTableChoiceCode { get; }
        bool IsLowEmmision { get; set; }
        bool IsBreathingGlass { get; set; }
    }
}
