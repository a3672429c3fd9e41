using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// Limits of a glass/panel: sizes in cm, surfaces in m², the largest height/width ratio, the
    /// allowed edge deflection (absolute in mm, or relative as L/value).
    /// </summary>
    public interface IHN_GlassTableModel_GeneralPart : INotifyPropertyChanged
    {
        double? MaximumSurface { get; set; }
        double? MinimumSurface { get; set; }
        double MaxHeight { get; set; }
        double MaxWidth { get; set; }
        double HeightRatio { get; set; }
        double WidthRatio { get; set; }
        double MaxLateralRatio { get; }
        double? DeflectionAbsolute { get; set; }
        double? DeflectionRelative { get; set; }
        bool SawpingDimention { get; set; }
    }
}
