using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// U-value and solar factor data: Psi, Ug (Up for panels) and Alpha with the index of the
    /// chosen table entry (-1 for a typed value) and the code of each table, g and TI.
    /// </summary>
    public interface IHN_SolarFactorUwModel : INotifyPropertyChanged
    {
        H_COMMON_GLOB_GlazingType FixedGlazingType { get; set; }
        double Psi { get; set; }
        int PsiSelIndex { get; set; }
        string PsiTableChoiceCode { get; }
        double Ug { get; set; }
        int UgSelIndex { get; set; }
        string UgTableChoiceCode { get; }
        double Alpha { get; set; }
        int AlphaSelIndex { get; set; }
        string AlphaTableChoiceCode { get; }
        bool AlphaFieldsAreReadOnly { get; set; }
        bool AlphaUndefinedBecauseSurfaceFinishIsVariable { get; set; }
        double G { get; set; }
        double TI { get; set; }
    }
}
