/*
 * Wraps one native piece-based order line, reading quantities, package data and prices from the
 * base order article pointer on every access. The surface finish is looked up once from the
 * supplier code of the populated article and cached; unlike length articles, no inside-surface
 * choice is passed. Unit prices are rounded to the decimal digits of the user configuration's
 * price setting, and totals multiply the rounded unit price by the article quantity. Release hands
 * the cached surface finish back before the base class releases.
 */
using System;
using Kernel.dotnet;
using Kernel.dotnet.hn;
using Kernel.dotnet.contract;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 532, DefaultLabel = "Order Piece Article")]
    public class OrderPieceArticle : OrderArticle
    {
        public unsafe OrderPieceArticle(H_OrderArticle* t) : base(t)
        {
        }

        private SurfaceFinish _surfaceFinish = null;

        [ContextProperty(TranslateID = 221, DefaultLabel = "Surface finish")]
        public unsafe SurfaceFinish SurfaceFinish
        {
            get
            {
                if (this._surfaceFinish == null)
                {
                    H_OrderPieceArticle* orderPieceArticle = (H_OrderPieceArticle*)this.pointer;
                    // Uses the single-argument RetrieveSurfaceFinish and caches the result, so it
                    // is fetched only while the field is null.
                    this._surfaceFinish = SurfaceFinish.RetrieveSurfaceFinish(NativeWrapper.getSupplierCode(NativeWrapper.getOrderPiecePopulatedArticle(orderPieceArticle)));
                }
                return this._surfaceFinish;
            }
        }

        /// <summary>
        /// Quantity to order of this article.
        /// </summary>
        [ContextProperty(TranslateID = 533, DefaultLabel = "Quantity to order")]
        public unsafe int QuantityToOrder
        {
            get
            {
                // The native quantities here and below are converted with an explicit int cast.
                return (int)NativeWrapper.getOrderPieceQuantityToOrder(this.pointer);
            }
        }

        /// <summary>
        /// Quantity wanted of this article.
        /// </summary>
        [ContextProperty(TranslateID = 534, DefaultLabel = "Quantity wanted")]
        public unsafe int QuantityWanted
        {
            get
            {
                return (int)NativeWrapper.getOrderPieceQuantityWanted(this.pointer);
            }
        }

        /// <summary>
        /// Quantity packaged of this article.
        /// </summary>
        [ContextProperty(TranslateID = 535, DefaultLabel = "Quantity Package")]
        public unsafe int QuantityPackaged
        {
            get
            {
                return (int)NativeWrapper.getOrderPieceQuantityPackage(this.pointer);
            }
        }

        /// <summary>
        /// Quantity package unit of this article.
        /// </summary>
        [ContextProperty(TranslateID = 536, DefaultLabel = "Quantity Package Unit")]
        public unsafe int QuantityPackageUnit
        {
            get
            {
                // Returns the same getOrderArticleQuantity value that both totals multiply by, not
                // QuantityToOrder or QuantityWanted.
                return NativeWrapper.getOrderArticleQuantity(this.pointer);
            }
        }

        /// <summary>
        /// Package unit of this article.
        /// </summary>
        [ContextProperty(TranslateID = 565, DefaultLabel = "Package Unit")]
        public unsafe int PackageUnit
        {
            get
            {
                return (int)NativeWrapper.getOrderPiecePackageUnit(this.pointer);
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
                // Rounded unit price times the article quantity, with no further rounding: 2.25
                // and quantity 10 give 22.5.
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
                // Slot 0 is the gross price; the digit count comes from the user configuration on
                // every read, and a count outside 0 to 15 makes Math.Round throw.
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
                // Same rounding as UnitGrossPrice, from price slot 1, the net price.
                return Math.Round(NativeWrapper.getPriceValue(NativeWrapper.getOrderArticlePrice(this.pointer, 1)), NativeWrapper.getDecimalDigitsNumber(NativeWrapper.getPriceStiff(userConfiguration)));
            }
        }

        /// <summary>
        /// Release the references to all objects (memory)
        /// </summary>
        public override void Release()
        {
            this.ReleaseComponents();
            base.Release();
        }

        public void ReleaseComponents()
        {
            // Releases the cached finish; the field keeps its reference afterwards.
            if (this._surfaceFinish != null)
                this._surfaceFinish.Release();
        }

        private unsafe H_OrderPieceArticle* OrderPieceArticlePointer()
        {
            // Only reinterprets the base pointer as a piece article.
            return (H_OrderPieceArticle*)this.pointer;
        }
    }
}
