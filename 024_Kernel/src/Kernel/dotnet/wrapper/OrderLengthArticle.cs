/*
 * Wraps one native length-based order line: quantity and prices come from the base order article
 * pointer, while length, weights and the aluminium flag come from the same pointer cast to the
 * length-article type. The surface finish is looked up once, from the supplier code of the
 * populated article and the inside-surface-first setting, and cached in a field. Unit prices are
 * rounded to the user configuration's decimal digits and totals multiply them by the quantity.
 * Release hands the cached surface finish back before the base class releases.
 */
using System;
using System.Runtime.InteropServices;
using Kernel.dotnet;
using Kernel.dotnet.hn;
using Kernel.dotnet.contract;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 531, DefaultLabel = "Order Length Article")]
    public partial class OrderLengthArticle : OrderArticle
    {
        public unsafe OrderLengthArticle(H_OrderArticle* t) : base(t)
        {
        }

        private SurfaceFinish _surfaceFinish = null;
        private double? _defaultLength = null;

        [ContextProperty(TranslateID = 221, DefaultLabel = "Surface finish")]
        public unsafe SurfaceFinish SurfaceFinish
        {
            get
            {
                // Looked up only while the field is null, so the finish is fixed after the first
                // read.
                if (this._surfaceFinish == null)
                {
                    H_OrderLengthArticle* orderLengthArticle = (H_OrderLengthArticle*)this.pointer;
                    // Maps IsInsideSurfaceFirst true to 0 and false to 1; the test b != 0 then
                    // passes false for inside-first articles and true otherwise, so the second
                    // argument is the opposite of IsInsideSurfaceFirst.
                    byte b = (byte)(this.IsInsideSurfaceFirst ? 0 : 1);
                    this._surfaceFinish = SurfaceFinish.RetrieveSurfaceFinish(NativeWrapper.getSupplierCode(NativeWrapper.getOrderLengthPopulatedArticle(orderLengthArticle)), (byte)b != 0);
                }
                return this._surfaceFinish;
            }
        }

        /// <summary>
        /// Quantity of this article.
        /// </summary>
        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity
        {
            get
            {
                return NativeWrapper.getOrderArticleQuantity(this.pointer);
            }
        }
        /// <summary>
        /// Length of this length article.
        /// </summary>
        [ContextProperty(TranslateID = 36, DefaultLabel = "Length (mm)")]
        public unsafe double Length
        {
            get
            {
                // Takes the base pointer directly, unlike the weight getters below, which use the
                // length-article cast.
                return NativeWrapper.getOrderLengthLength(this.pointer);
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
                // Rounded unit price times quantity, with no further rounding: a unit price of 3.5
                // and quantity 4 give 14.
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
                // Slot 0 is the gross price, rounded to the decimal digits read from the user
                // configuration's price setting on every call; a digit count outside 0 to 15 makes
                // Math.Round throw.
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
        /// Price per weight unit
        /// </summary>
        [ContextProperty(TranslateID = 790, DefaultLabel = "Weight Price per Kg/LM")]
        public unsafe double PriceWeightKgLM
        {
            get
            {
                return NativeWrapper.getOrderLengthPriceWeightKgLM(this.OrderLengthArticlePointer());
            }
        }

        /// <summary>
        /// Weight bar per LM
        /// </summary>
        [ContextProperty(TranslateID = 791, DefaultLabel = "Weight Bar per LM (kg)")]
        public unsafe double WeightBarLM
        {
            get
            {
                return NativeWrapper.getOrderLengthWeightBarLM(this.OrderLengthArticlePointer());
            }
        }

        /// <summary>
        /// Alu weight bar per LM
        /// </summary>
        [ContextProperty(TranslateID = 958, DefaultLabel = "Alu Weight Bar per LM (kg)")]
        public unsafe double AluWeightBarLM
        {
            get
            {
                return NativeWrapper.getOrderLengthAluWeightBarLM(this.OrderLengthArticlePointer());
            }
        }

        /// <summary>
        /// Is this length article relative to the alu weight bar ?
        /// </summary>
        [ContextProperty(TranslateID = 959, DefaultLabel = "Is for aluminium weight?")]
        public unsafe bool IsForAluminiumWeight
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The native result is returned as is, without the nonzero test other flags use.
                return NativeWrapper.isAluminiumWeight(this.OrderLengthArticlePointer());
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

        private unsafe H_OrderLengthArticle* OrderLengthArticlePointer()
        {
            // Only reinterprets the pointer; the getters using it assume the native article is a
            // length article.
            return (H_OrderLengthArticle*)this.pointer;
        }
    }
}
