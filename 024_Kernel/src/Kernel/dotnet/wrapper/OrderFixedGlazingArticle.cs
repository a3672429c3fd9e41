/*
 * Exposes one native fixed-glazing order line through read-only properties, casting the base
 * OrderArticle pointer to the fixed-glazing type to reach glazing fields. Letter, descriptions,
 * dimensions and shape come straight from that pointer, the item and job numbers go through its
 * shape model, and the composition goes through its glass. Every price follows one pattern: a unit
 * price is read from price slot 0 for gross or 1 for net and rounded to the decimal digits of the
 * user configuration's price setting, and each total multiplies that rounded unit price by the
 * article quantity. The only held wrapper is _drawing, released before the base class on Release.
 */
using System;
using System.Linq;
using Kernel.dotnet;
using Kernel.dotnet.hn;
using Kernel.dotnet.contract;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 518, DefaultLabel = "Order Fixed Glazing")]
    public class OrderFixedGlazingArticle : OrderArticle
    {
        public unsafe OrderFixedGlazingArticle(H_OrderArticle* t) : base(t)
        {
        }

        /// <summary>
        /// Drawing wrapper; ReleaseComponents releases it when non-null but leaves the field
        /// holding its reference.
        /// </summary>
        private ImageDrawing _drawing = null;

        [ContextProperty(TranslateID = 156, DefaultLabel = "Letter")]
        public unsafe string Letter
        {
            get
            {
                return new string(NativeWrapper.trimString((NativeWrapper.getOrderFixedGlazingLetter(this.OrderFixedGlazingArticlePointer()))));
            }
        }

        [ContextProperty(TranslateID = 519, DefaultLabel = "Item Number")]
        public unsafe string ItemNumber
        {
            get 
            { 
                // Goes from the article to its shape model and reads the number there; JobNumber
                // below takes the same path.
                return new string(NativeWrapper.trimString((NativeWrapper.getOrderFixedGlazingShapeNumber(NativeWrapper.getOrderFixedGlazingShapeModel(this.OrderFixedGlazingArticlePointer())))));
            }
        }

        [ContextProperty(TranslateID = 520, DefaultLabel = "Job Number")]
        public unsafe string JobNumber
        {
            get
            {
                return new string(NativeWrapper.trimString((NativeWrapper.getOrderFixedGlazingJobNumber(NativeWrapper.getOrderFixedGlazingShapeModel(this.OrderFixedGlazingArticlePointer())))));
            }
        }

        /// <summary>
        /// Composition of the article
        /// </summary>
        [ContextProperty(TranslateID = 521, DefaultLabel = "Composition")]
        public unsafe string Composition
        {
            get
            {
                // Composition is read from the glass object of the article, not from the article
                // itself.
                return new string(NativeWrapper.trimString((NativeWrapper.getOrderFixedGlazingComposition(NativeWrapper.getOrderFixedGlazingGlass(this.OrderFixedGlazingArticlePointer())))));
            }
        }

        /// <summary>
        /// Parametric description of the article
        /// </summary>
        [ContextProperty(TranslateID = 522, DefaultLabel = "Detailed description")]
        public unsafe string DetailedDescription
        {
            get
            {
                return new string(NativeWrapper.trimString((NativeWrapper.getOrderFixedGlazingDetailledDescription(this.OrderFixedGlazingArticlePointer()))));
            }
        }

        [ContextProperty(TranslateID = 523, DefaultLabel = "Area")]
        public unsafe double Area
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingArea(this.OrderFixedGlazingArticlePointer());
            }
        }

        [ContextProperty(TranslateID = 524, DefaultLabel = "Rectangle Area")]
        public unsafe double RectangleArea
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingRectangleArea(this.OrderFixedGlazingArticlePointer());
            }
        }

        [ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
        public unsafe double Width
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingWidth(this.OrderFixedGlazingArticlePointer());
            }
        }

        /// <summary>
        /// Greater of the two heights of the article
        /// </summary>
        [ContextProperty(TranslateID = 112, DefaultLabel = "Height")]
        public unsafe double Height
        {
            get
            {
                // Takes the greater of the two native heights, so a sloped pane with Height1 1200
                // and Height2 1350 reports 1350; equal heights give that same value.
                return Math.Max(this.Height1, this.Height2);
            }
        }

        [ContextProperty(TranslateID = 992, DefaultLabel = "Height n°1")]
        public unsafe double Height1
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingHeight1(this.OrderFixedGlazingArticlePointer());
            }
        }

        [ContextProperty(TranslateID = 993, DefaultLabel = "Height n°2")]
        public unsafe double Height2
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingHeight2(this.OrderFixedGlazingArticlePointer());
            }
        }

        [ContextProperty(TranslateID = 529, DefaultLabel = "Number Info")]
        public unsafe int NumberInfo
        {
            get
            {
                return NativeWrapper.getOrderFixedGlazingNumberInfo(this.OrderFixedGlazingArticlePointer());
            }
        }

        /// <summary>
        /// Quantity ordered of this article.
        /// </summary>
        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity
        {
            get
            {
                // Read through the base article pointer; the two totals below use this same
                // quantity.
                return NativeWrapper.getOrderArticleQuantity(this.pointer);
            }
        }

        /// <summary>
        /// Total price (quantity multiplied by the unit price)
        /// </summary>
        [ContextProperty(TranslateID = 514, DefaultLabel = "Total Gross Price")]
        public unsafe double TotalGrossPrice
        {
            get
            {
                int quantity = NativeWrapper.getOrderArticleQuantity(this.pointer);
                // The unit price is already rounded and the product is not rounded again: a native
                // 12.3456 at 2 digits becomes 12.35, and quantity 2 gives 24.7; quantity 0 gives
                // 0.
                return this.UnitGrossPrice * quantity;
            }
        }

        /// <summary>
        /// Unit gross price
        /// </summary>
        [ContextProperty(TranslateID = 515, DefaultLabel = "Unit Gross Price")]
        public unsafe double UnitGrossPrice
        {
            get
            {
                HP_UserConfiguration* userConfiguration = NativeWrapper.getUserConfiguration();
                // Slot 0 is the gross price; the user configuration is fetched on every read.
                // Math.Round accepts 0 to 15 digits, so a configured count outside that range
                // makes it throw ArgumentOutOfRangeException.
                return Math.Round(NativeWrapper.getPriceValue(NativeWrapper.getOrderArticlePrice(this.pointer, 0)), NativeWrapper.getDecimalDigitsNumber(NativeWrapper.getPriceStiff(userConfiguration)));
            }
        }

        /// <summary>
        /// Total net price (quantity multiplied by the unit price)
        /// </summary>
        [ContextProperty(TranslateID = 516, DefaultLabel = "Total Net Price")]
        public unsafe double TotalNetPrice
        {
            get
            {
                int quantity = NativeWrapper.getOrderArticleQuantity(this.pointer);
                return this.UnitNetPrice * quantity;
            }
        }

        /// <summary>
        /// Unit net price
        /// </summary>
        [ContextProperty(TranslateID = 517, DefaultLabel = "Unit Net Price")]
        public unsafe double UnitNetPrice
        {
            get
            {
                HP_UserConfiguration* userConfiguration = NativeWrapper.getUserConfiguration();
                // Same rounding as UnitGrossPrice, but from price slot 1, the net price.
                return Math.Round(NativeWrapper.getPriceValue(NativeWrapper.getOrderArticlePrice(this.pointer, 1)), NativeWrapper.getDecimalDigitsNumber(NativeWrapper.getPriceStiff(userConfiguration)));
            }
        }

        [ContextProperty(TranslateID = 530, DefaultLabel = "Shape")]
        public unsafe GlassShape Shape
        {
            get 
            { 
                // The explicit enum cast keeps any native integer, including one that GlassShape
                // has no named member for.
                return (GlassShape)NativeWrapper.getOrderFixedGlazingShape(this.OrderFixedGlazingArticlePointer());
            }
        }

        /// <summary>
        /// Release the references to all objects (memory)
        /// </summary>
        public override void Release()
        {
            // Components are released before the base class Release runs.
            this.ReleaseComponents();
            base.Release();
        }

        public void ReleaseComponents()
        {
            if (this._drawing != null)
                this._drawing.Release();
        }

        private unsafe H_OrderFixedGlazing* OrderFixedGlazingArticlePointer()
        {
            // The constructor accepts any H_OrderArticle, so every glazing getter assumes the
            // native article really is a fixed glazing; this cast only reinterprets the pointer.
            return (H_OrderFixedGlazing*)this.pointer;
        }
    }
}
