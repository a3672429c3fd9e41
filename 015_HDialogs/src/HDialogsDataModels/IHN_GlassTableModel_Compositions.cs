using System.Collections.Generic;
using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// The layers of a glass or panel, in compounds, from outside to inside, with the totals the
    /// dialog shows. AmountPanes is the number of panes; setting it adds or removes panes.
    /// </summary>
    public interface IHN_GlassTableModel_Compositions : INotifyPropertyChanged
    {
        List<IHN_GlassTableModel_Compound> Compounds { get; }
        int AmountPanes { get; set; }
        bool ValidCompositions { get; }
        bool ThicknessAreExpressions { get; set; }
        double Weight { get; set; }
        double TotalThickness { get; set; }
        double TotalThicknessOutside { get; set; }
        double TotalThicknessInsulation { get; set; }
        double TotalThicknessInside { get; set; }
        string TotalThicknessForExpression { get; set; }
        string TotalThicknessForExpressionOutside { get; set; }
        string TotalThicknessForExpressionInsulation { get; set; }
        string TotalThicknessForExpressionInside { get; set; }
        List<IHN_GlassTableModel_Component> GetFlatComponentsList();
        void CalculateWeight();
        void CalculateThickness();
    }
}
