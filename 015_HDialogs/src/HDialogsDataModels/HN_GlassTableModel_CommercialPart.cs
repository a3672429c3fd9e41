/*
 * Holds the commercial settings of a glass article: currency, pricing mode flags, minimums and
 * surcharge amounts, fixed cost types, price and palette tables, supplier and irregular shape ids,
 * and surcharge levels. Every scalar notifies through Set. The object-valued members have only
 * getters and are built once, so callers edit their contents in place. The one exception is the
 * palette prices, whose presence is decided once by the constructor argument.
 */
using System.Collections.Generic;

namespace HDialogsDataModels
{
    public class HN_GlassTableModel_CommercialPart : HN_NotifyModel, IHN_GlassTableModel_CommercialPart
    {
        /// <summary>
        /// Stays null until a caller assigns a currency.
        /// </summary>
        private IHN_Currency _currency;
        /// <summary>
        /// These three flags start true, so a new article begins with surface pricing, per-square
        /// calculation and the comprehensive price chosen.
        /// </summary>
        private bool _priceTypeSurface = true;
        private bool _priceTypeCalculationPerSquare = true;
        private bool _comprehensivePriceChoosen = true;
        /// <summary>
        /// Nullable, so "no value" is a state distinct from zero; the other amounts start at zero.
        /// </summary>
        private double? _minPriceValue;
        private double _minSurfaceToBeInvoiced;
        private double _pricePerSquare;
        private double _additionalPricePerPiece;
        private double _additionalPricePerSquare;
        private double _additionalPricePerWeight;
        private double _additionalPricePerMeter;
        private double _step;
        private string _orderNumber = "";

        /// <param name="palettePrice">the palette prices, for aluminium sheets; null hides them</param>
        public HN_GlassTableModel_CommercialPart(IHN_PalettePriceModel palettePrice = null)
        {
            // Assigned only here, because PalettePrice has no setter; what is passed now stays for
            // the object's life.
            PalettePrice = palettePrice;
        }

        public IHN_Currency Currency
        {
            get { return _currency; }
            set { Set(ref _currency, value, nameof(Currency)); }
        }

        /// <summary>
        /// Each cost type gets its own fixed text code and keeps Edit at its default of "0"; the
        /// instances are never replaced, only edited.
        /// </summary>
        public IHN_CostType CostPrice { get; } = new HN_CostType("220");
        public IHN_CostType CostSurface { get; } = new HN_CostType("262");
        public IHN_CostType CostPerimeter { get; } = new HN_CostType("261");
        public IHN_CostType CostWeight { get; } = new HN_CostType("263");
        public IHN_CostType CostSurchargeIrregShapedGlass { get; } = new HN_CostType("221");
        public IHN_CostType CostSurchargeOnSurface { get; } = new HN_CostType("222");
        public IHN_CostType CostSurchargeHeightWidthRatio { get; } = new HN_CostType("223");

        public bool PriceTypeSurface
        {
            get { return _priceTypeSurface; }
            set { Set(ref _priceTypeSurface, value, nameof(PriceTypeSurface)); }
        }

        public bool PriceTypeCalculationPerSquare
        {
            get { return _priceTypeCalculationPerSquare; }
            set { Set(ref _priceTypeCalculationPerSquare, value, nameof(PriceTypeCalculationPerSquare)); }
        }

        public bool ComprehensivePriceChoosen
        {
            get { return _comprehensivePriceChoosen; }
            set { Set(ref _comprehensivePriceChoosen, value, nameof(ComprehensivePriceChoosen)); }
        }

        public double? MinPriceValue
        {
            get { return _minPriceValue; }
            set { Set(ref _minPriceValue, value, nameof(MinPriceValue)); }
        }

        public double MinSurfaceToBeInvoiced
        {
            get { return _minSurfaceToBeInvoiced; }
            set { Set(ref _minSurfaceToBeInvoiced, value, nameof(MinSurfaceToBeInvoiced)); }
        }

        public double PricePerSquare
        {
            get { return _pricePerSquare; }
            set { Set(ref _pricePerSquare, value, nameof(PricePerSquare)); }
        }

        public double AdditionalPricePerPiece
        {
            get { return _additionalPricePerPiece; }
            set { Set(ref _additionalPricePerPiece, value, nameof(AdditionalPricePerPiece)); }
        }

        public double AdditionalPricePerSquare
        {
            get { return _additionalPricePerSquare; }
            set { Set(ref _additionalPricePerSquare, value, nameof(AdditionalPricePerSquare)); }
        }

        public double AdditionalPricePerWeight
        {
            get { return _additionalPricePerWeight; }
            set { Set(ref _additionalPricePerWeight, value, nameof(AdditionalPricePerWeight)); }
        }

        public double AdditionalPricePerMeter
        {
            get { return _additionalPricePerMeter; }
            set { Set(ref _additionalPricePerMeter, value, nameof(AdditionalPricePerMeter)); }
        }

        public double Step
        {
            get { return _step; }
            set { Set(ref _step, value, nameof(Step)); }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            // Null is stored as an empty string, as in Summary on the glass table model.
            set { Set(ref _orderNumber, value ?? "", nameof(OrderNumber)); }
        }

        /// <summary>
        /// Each part is created per instance, so two commercial parts never share a table or id
        /// model.
        /// </summary>
        public IHN_PriceTableModel PriceTable { get; } = new HN_PriceTableModel();
        public IHN_PalettePriceModel PalettePrice { get; }
        /// <summary>
        /// Supplier and IrregularShape are separate HN_DbIdModel objects, each with its own prefix
        /// and change relay.
        /// </summary>
        public IHN_DbIdModel Supplier { get; } = new HN_DbIdModel();
        public IHN_DbIdModel IrregularShape { get; } = new HN_DbIdModel();
        /// <summary>
        /// The two surcharge lists start empty; with only getters, levels are added to or removed
        /// from these same lists.
        /// </summary>
        public List<IHN_SurchargeLevel> SurchargesOnSurface { get; } = new List<IHN_SurchargeLevel>();
        public List<IHN_SurchargeLevel> SurchargesOnHeightWidthRatio { get; } = new List<IHN_SurchargeLevel>();
    }
}
