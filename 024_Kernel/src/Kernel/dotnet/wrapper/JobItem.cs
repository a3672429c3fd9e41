/*
 * Wraps a native job item for the context system. It reuses the Construction base wrapper's
 * pointer and casts it to H_JobItem for job-specific calls. Quantities, texts, flags and price
 * parts are read live from native code on every access. The unit price is rounded to the currency
 * accuracy of the current user configuration. ReleaseComponents extends the base cleanup with the
 * job item's own cached components and an optional native EPD cleanup.
 */
using Kernel.dotnet.context;
using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.Text;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 215, DefaultLabel = "Job item")]
    public class JobItem : Construction, IEntryPoint
    {
        /// <summary>
        /// When true, ReleaseComponents also asks native code to clean the job item's EPD data.
        /// </summary>
        private Boolean _cleanEPD;
        private SurfaceFinish _surfaceFinish;
        private Phase _phase;
        private EPD _epd;
        private List<CostSupplier> _costSuppliers;
        private List<PieceArticle> _pieceArticles;
        private PartList _partList;

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public int Quantity
        {
            get
            {
                unsafe
                {
                    // pointer is the base class's construction pointer. The cast depends on it
                    // addressing a job item, which holds because both constructors are given job
                    // item pointers.
                    return WN_JobItem.GetQuantity((H_JobItem*)pointer);
                }
            }
        }
        
        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public String Description
        {
            get
            {
                unsafe
                {
                    // The native text is copied into a managed string, which is rebuilt on each
                    // read.
                    return new String(WN_CString.GetString(WN_JobItem.GetDesignation((H_JobItem*)pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 216, DefaultLabel = "Item n°")]
        public String ItemNumber
        {
            get
            {
                unsafe
                {
                    return new String(WN_CString.GetString(WN_JobItem.GetItemNumber((H_JobItem*)pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 217, DefaultLabel = "Job n°")]
        public String JobNumber
        {
            get
            {
                unsafe
                {
                    return new String(WN_CString.GetString(WN_JobItem.GetJobNumber((H_JobItem*)pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 219, DefaultLabel = "Is price forced?")]
        public bool IsPriceForced
        {
            get
            {
                unsafe
                {
                    return WN_JobItem.IsPriceForced((H_JobItem*)pointer);
                }
            }
        }

	[ContextProperty(TranslateID = 220, DefaultLabel = "Is price spread?")]
        public bool IsPriceSpread
        {
            get
            {
                unsafe
                {
                    return WN_JobItem.IsPriceSpread((H_JobItem*)pointer);
                }
            }
        }

	[ContextProperty(TranslateID = 201, DefaultLabel = "Total price (excl. taxes)")]
        public double TotalPriceExclTaxes
        {
            get
            {
                unsafe
                {
                    int quantity = WN_JobItem.GetQuantity((H_JobItem*)pointer);
                    // Uses the already rounded unit price, so the total is not rounded again. For
                    // example, a raw unit price of 10.004 at accuracy 2 becomes 10.00, and with
                    // quantity 10 this gives 100.00, not 100.04.
                    return this.UnitPriceExclTaxes * quantity;
                }
            }
        }

        [ContextProperty(TranslateID = 223, DefaultLabel = "V.A.T. (%)")]
        public double VATPercent
        {
            get
            {
                unsafe
                {
                    return WN_JobItem.GetVatPercent((H_JobItem*)pointer);
                }
            }
        }

	[ContextProperty(TranslateID = 224, DefaultLabel = "Unit price (excl. taxes)")]
        public double UnitPriceExclTaxes
        {
            get
            {
                unsafe
                {
                    HP_UserConfiguration* userConfiguration = HN_UserConfiguration.GetPointer();
                    // Rounds to the number of decimals given by the user's currency. Math.Round
                    // with an int digits argument rounds halves to even, so 2.125 at two digits
                    // gives 2.12.
                    return Math.Round(WN_JobItem.GetUnitPriceExclTaxes((H_JobItem*)pointer), WN_Currency.GetPriceAccuracy(WN_UserConfiguration.GetCurrency(userConfiguration)));
                }
            }
        }

	[ContextProperty(TranslateID = 225, DefaultLabel = "Spread price")]
        public double SpreadPrice
        {
            get
            {
                unsafe
                {
                    return WN_JobItem.GetSpreadPrice((H_JobItem*)pointer);
                }
            }
        }

	[ContextProperty(TranslateID = 226, DefaultLabel = "Enforcement price")]
        public double EnforcementPrice
        {
            get
            {
                unsafe
                {
                    return WN_JobItem.GetEnforcementPrice((H_JobItem*)pointer);
                }
            }
        }

	[ContextProperty(TranslateID = 227, DefaultLabel = "CE Marking Code")]
        public String CEMarkingCode
        {
            get
            {
                unsafe
                {
                    return new String(WN_CString.GetString(WN_JobItem.GetCeMarkingCode((H_JobItem*)pointer)));
                }
            }
        }

        /// <summary>
        /// Both constructors pass the same native address to Construction as an H_Construction
        /// pointer, so base and derived getters work on one object.
        /// </summary>
        public unsafe JobItem(H_JobItemPtr c) : base((H_Construction*)c.ToPointer())
        {
        }

        public unsafe JobItem(H_JobItem* c) : base((H_Construction*)c)
        {
        }

        public override void ReleaseComponents()
        {
            // Base components are released first, then the job item's own cached parts, the EPD
            // data if flagged, and each cost supplier's components.
            base.ReleaseComponents();
            if (_surfaceFinish != null)
            {
                _surfaceFinish.Release();
            }
            if (_partList != null)
            {
                _partList.Release();
            }
            if (_cleanEPD)
            {
                unsafe
                {
                    WN_JobItem.CleanEPD((H_JobItem*)pointer);
                }
            }
            if (_costSuppliers != null)
            {
                foreach (CostSupplier costSupplier in _costSuppliers)
                {
                    costSupplier.ReleaseComponents();
                }
            }
        }

        /// <summary>
        /// Private shorthand for the H_JobItem cast used by the getters.
        /// </summary>
        private unsafe H_JobItem* JobItemPointer()
        {
            return (H_JobItem*)pointer;
        }



    }
}
