using System.ComponentModel;
using System.Drawing;
using Presentation.Winforms.Translation;

namespace HDialogsDataModels
{
    /// <summary>
    /// A glass/panel table article: description, type, limits, prices, technical data and layer
    /// composition, with the images shown on its outside and inside face and the glass summary.
    /// </summary>
    public interface IHN_GlassTableModel : INotifyPropertyChanged
    {
        LanguageItemListWrapper Description { get; }
        bool DBFabricatorIsK { get; }
        FIXED_GLAZING_ARTICLE_TYPE FixedGlazingArticleType { get; set; }
        bool StrictModeWithFixedType { get; set; }
        IHN_GlassTableModel_GeneralPart GeneralPart { get; }
        IHN_GlassTableModel_CommercialPart CommercialPart { get; set; }
        IHN_GlassTableModel_TechnicalPart TechnicalPart { get; }
        IHN_GlassTableModel_Compositions Compositions { get; }
        string Summary { get; set; }
        Bitmap OutsideImage { get; set; }
        Bitmap InsideImage { get; set; }
    }
}
