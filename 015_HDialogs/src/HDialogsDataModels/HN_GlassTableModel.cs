/*
 * Holds the full state of one glass table article: description, fixed glazing type, general,
 * commercial and technical parts, the layer compositions, a summary and two images. Scalar
 * properties notify through Set. The parts have only getters, except the commercial part, which
 * can be swapped. The constructor builds the first compound before computing weight and thickness.
 */
using System.Drawing;
using Presentation.Winforms.Translation;

namespace HDialogsDataModels
{
    public class HN_GlassTableModel : HN_NotifyModel, IHN_GlassTableModel
    {
        /// <summary>
        /// Starts at GLASS; the technical part is only synchronised on later changes through the
        /// setter, not at construction.
        /// </summary>
        private FIXED_GLAZING_ARTICLE_TYPE _fixedGlazingArticleType = FIXED_GLAZING_ARTICLE_TYPE.GLASS;
        private bool _strictModeWithFixedType;
        private IHN_GlassTableModel_CommercialPart _commercialPart;
        private string _summary = "";
        private Bitmap _outsideImage;
        private Bitmap _insideImage;

        /// <summary>
        /// A new article: one compound holding the given first layer.
        /// </summary>
        public HN_GlassTableModel(HN_GlassTableModel_Component firstLayer, bool dbFabricatorIsK = false,
            IHN_GlassTableModel_CommercialPart commercialPart = null)
        {
            // Property initializers run before this body, so Compositions and TechnicalPart
            // already exist here.
            DBFabricatorIsK = dbFabricatorIsK;
            // A null argument gets a fresh commercial part with its defaults, so CommercialPart is
            // not null right after construction.
            _commercialPart = commercialPart ?? new HN_GlassTableModel_CommercialPart();
            var compound = new HN_GlassTableModel_Compound();
            compound.Components.Add(firstLayer);
            // The compound must be in Compositions before the two calculations, or the totals
            // would not include firstLayer.
            Compositions.Compounds.Add(compound);
            Compositions.CalculateWeight();
            Compositions.CalculateThickness();
        }

        public LanguageItemListWrapper Description { get; } = new HN_LanguageItemList();

        public bool DBFabricatorIsK { get; }

        public FIXED_GLAZING_ARTICLE_TYPE FixedGlazingArticleType
        {
            get { return _fixedGlazingArticleType; }
            set
            {
                // The technical part is updated only when Set returns true; the cast keeps the
                // underlying number, so both enums must share their values.
                if (Set(ref _fixedGlazingArticleType, value, nameof(FixedGlazingArticleType)))
                    TechnicalPart.SolarFactorUw.FixedGlazingType = (H_COMMON_GLOB_GlazingType)value;
            }
        }

        public bool StrictModeWithFixedType
        {
            get { return _strictModeWithFixedType; }
            set { Set(ref _strictModeWithFixedType, value, nameof(StrictModeWithFixedType)); }
        }

        public IHN_GlassTableModel_GeneralPart GeneralPart { get; } = new HN_GlassTableModel_GeneralPart();

        public IHN_GlassTableModel_CommercialPart CommercialPart
        {
            get { return _commercialPart; }
            set { Set(ref _commercialPart, value, nameof(CommercialPart)); }
        }

        public IHN_GlassTableModel_TechnicalPart TechnicalPart { get; } = new HN_GlassTableModel_TechnicalPart();

        public IHN_GlassTableModel_Compositions Compositions { get; } = new HN_GlassTableModel_Compositions();

        public string Summary
        {
            get { return _summary; }
            // Null is stored as an empty string, so Summary never reads back null.
            set { Set(ref _summary, value ?? "", nameof(Summary)); }
        }

        public Bitmap OutsideImage
        {
            get { return _outsideImage; }
            set { Set(ref _outsideImage, value, nameof(OutsideImage)); }
        }

        public Bitmap InsideImage
        {
            get { return _insideImage; }
            set { Set(ref _insideImage, value, nameof(InsideImage)); }
        }
    }
}
