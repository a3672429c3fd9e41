/*
 * Wraps a native length-article set, its rods and their rod parts for cutting reports. Scalar
 * properties read native values on each access, while linked wrappers such as job items, angles
 * and length parts are created on first read and cached. Release cascades: LengthArticleSet and
 * Rod first release their cached child wrappers through ReleaseComponents, then let the base free
 * the native object and null the pointer. LengthArticleStock reuses the length-article wrapper
 * over a differently typed native pointer to add a stock status.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 393, DefaultLabel = "Length Article Set")]
    public partial class LengthArticleSet : LengthArticleSetBase
    {
        public unsafe LengthArticleSet(H_LengthArticleSet* t) : base(t)
        {
        }

        /// <summary>
        /// Cached handle looked up from the object that sys returns, the same object Description
        /// reads its text from. It stays null until getHPLengthArticle first succeeds.
        /// </summary>
        private unsafe HP_LengthArticle* _hpLengthArticle;

        private Address _supplierAddress;

        private SurfaceFinish _surfaceFinish;

        private double _wasteRate;

        private List<Rod> _sumBars;
        private List<RodPart> _detailedList;

        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public unsafe string Description {
            get {

                return new string(sku(syg(sys(pointer))));
            }
        }

        [ContextProperty(TranslateID = 396, DefaultLabel = "Waste Rate (%)")]
        public unsafe double WasteRate {
            get {

                // The native read happens only when the cache holds NaN. syk's value is scaled by
                // 100, so 0.075 is stored as 7.5.
                if (double.IsNaN(_wasteRate))
                {
                    _wasteRate = syk(pointer) * 100;
                }
                return _wasteRate;
            }
        }

        [ContextProperty(TranslateID = 397, DefaultLabel = "Optimization Criterion")]
        public unsafe OptimizationCriteria OptimizationCriterion {
            get {

                OptimizationCriteria r;
                // syb takes precedence: any nonzero value means MINIMIZATION whatever sya holds.
                // Only when syb is 0 does sya decide, with 0 giving STANDARD and anything else
                // REST_OPTIMIZATION; for example, syb 0 and sya 3 yield REST_OPTIMIZATION.
                if (syb(pointer) != 0)
                    r = OptimizationCriteria.MINIMIZATION;
                else
                    r = sya(pointer) == 0 ? OptimizationCriteria.STANDARD : OptimizationCriteria.REST_OPTIMIZATION;
                return r;
            }
        }

        [ContextProperty(TranslateID = 398, DefaultLabel = "Has to be saw?")]
        public unsafe bool HasToBeSaw {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                // Exactly 1 counts as true; any other nonzero value reports false, as in
                // HasToBePrinted.
                return syd(pointer) == 1;
            }
        }

        [ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
        public unsafe bool HasToBePrinted {
            [return: MarshalAs(UnmanagedType.U1)]
            get {

                return syc(pointer) == 1;
            }
        }

        [ContextProperty(TranslateID = 399, DefaultLabel = "Is Pre-assembled?")]
        public unsafe bool IsPreAssembled {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
        
                // getHPLengthArticle is called twice but caches on success, so the second call
                // reuses the handle. If the lookup returns null, false is reported and the next
                // read searches again.
                if (getHPLengthArticle() != null)
                    return sxu(getHPLengthArticle()) > 0;
                return false;
            }
        }

        public override void Release()
        {
            // Child wrappers are released before base.Release frees the native set and nulls the
            // pointer, so they are torn down while the set still exists.
            this.ReleaseComponents();
            base.Release();
        }

        private unsafe HP_LengthArticle* getHPLengthArticle()
        {
            // The lookup passes skn(), the sye value of the set's sys object, and NoError(). A
            // null result is not cached, so a failing lookup is repeated on each call.
            if (_hpLengthArticle == null)
                _hpLengthArticle = snp(skn(), sye( sys(pointer) ), NoError());
            return _hpLengthArticle;
        }
    }
    [ContextClass(TranslateID = 577, DefaultLabel = "Rod")]
    public partial class Rod : RodBase
    {
        public unsafe Rod(H_Rod* t) : base(t)
        {
        }


        private unsafe H_LengthArticleSet* _lengthArticleSet;

        private ImageDrawing _drawing;
        private List<RodPart> _rodsParts;

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity {
            get {

               return txm(pointer);
            }
        }

        [ContextProperty(TranslateID = 578, DefaultLabel = "Rest Length")]
        public unsafe double RestLength {
            get {

               return txl(pointer);
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Rest Length on other machine")]
        public unsafe double RestLengthOtherMachine {
            get {

               return txs(pointer);
            }
        }

        [ContextProperty(TranslateID = 579, DefaultLabel = "Total Length")]
        public unsafe double TotalLength {
            get {

               return txk(pointer);
            }
        }

        [ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public unsafe double Number {
            get {

               return txr(pointer);
            }
        }

        public override void Release()
        {
            // Uses the same order as LengthArticleSet: the drawing and rod parts are released
            // first, then base.Release runs syi, frees the rod and nulls its pointer.
            this.ReleaseComponents();
            base.Release();
        }

        /// <summary>
        /// Releases only wrappers that were actually created. The list is not cleared, so a second
        /// call reaches each part again, and RodPartBase then skips the native calls because the
        /// pointer is already null.
        /// </summary>
        public void ReleaseComponents()
        {
            if (_drawing != null)
                _drawing.Release();

            if (_rodsParts != null)
                foreach (RodPart r in _rodsParts)
                    r.Release();
        }
    }

    [ContextClass(TranslateID = 581, DefaultLabel = "Rod Part")]
    public partial class RodPart : RodPartBase
    {
        public unsafe RodPart(H_RodPart* t) : base(t)
        {
        }


        private JobItem _jobItem;

        private ArticleEndLeft _leftAngle;

        private ArticleEndRight _rightAngle;

        private LengthPart _lengthPart;

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity {
            get {

                return tsh(pointer);
            }
        }

        [ContextProperty(TranslateID = 582, DefaultLabel = "External Cutting Length")]
        public unsafe double ExternalCuttingLength {
            get {

                return tsg(pointer);
            }
        }

        [ContextProperty(TranslateID = 583, DefaultLabel = "Internal Cutting length")]
        public unsafe double InternalCuttingLength {
            get {

                return tst(pointer);
            }
        }

        [ContextProperty(TranslateID = 584, DefaultLabel = "Length Before Cut")]
        public unsafe double LengthBeforeCut {
            get {

                return tsi(pointer);
            }
        }

        [ContextProperty(TranslateID = 585, DefaultLabel = "Length After Cut")]
        public unsafe double LengthAfterCut {
            get {

                return tsj(pointer);
            }
        }

        [ContextProperty(TranslateID = 586, DefaultLabel = "Count Before Cut")]
        public unsafe int CountBeforeCut {
            get {

                return tsl(pointer);
            }
        }

        [ContextProperty(TranslateID = 587, DefaultLabel = "Count After Cut")]
        public unsafe int CountAfterCut {
            get {

                return tsm(pointer);
            }
        }

        [ContextProperty(TranslateID = 588, DefaultLabel = "Piece Count")]
        public unsafe int PieceCount {
            get {

                return tsk(pointer);
            }
        }

        [ContextProperty(TranslateID = 589, DefaultLabel = "Job Item")]
        public unsafe JobItem JobItem {
            get {

                // Built on first read and cached. Unlike SurfaceFinish on LengthArticle, the tso
                // result is wrapped without first testing it for null.
                if (_jobItem == null)
                {
                    _jobItem = new JobItem(tso(pointer));
                }
                return _jobItem;
            }
        }

        [ContextProperty(TranslateID = 590, DefaultLabel = "Location")]
        public unsafe string Location {
            get {

                return new string(sku(tsn(pointer)));
            }
        }

        [ContextProperty(TranslateID = 591, DefaultLabel = "Left Angle")]
        public unsafe ArticleEndLeft LeftAngle {
            get {

                if (_leftAngle == null)
                {
                    // The left and right ends wrap tss and tsr separately, and each is cached
                    // after first access, so both properties return the same instance on every
                    // read.
                    _leftAngle = new ArticleEndLeft(tss(pointer));
                }
                return _leftAngle;
            }
        }

        [ContextProperty(TranslateID = 592, DefaultLabel = "Right Angle")]
        public unsafe ArticleEndRight RightAngle {
            get {

                if (_rightAngle == null)
                {
                    _rightAngle = new ArticleEndRight(tsr(pointer));
                }
                return _rightAngle;
            }
        }

        [ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public unsafe int Number {
            get {

                return tsq(pointer);
            }
        }

        [ContextProperty(TranslateID = 593, DefaultLabel = "Length part")]
        public unsafe LengthPart LengthPart {
            get {

                if (_lengthPart == null)
                {
                    _lengthPart = new LengthPart(tsp(pointer));
                }
                return _lengthPart;
            }
        }
    }
    /// <summary>
    /// Treats an H_LengthArticle1 pointer as an H_LengthArticle so all inherited length-article
    /// properties work; LengthArticleStockPointer casts the stored pointer back for Status.
    /// </summary>
    [ContextClass(TranslateID = 907, DefaultLabel = "Length Article Stock")]
    public class LengthArticleStock : LengthArticle
    {

        [ContextProperty(TranslateID = 908, DefaultLabel = "Status")]
        public unsafe StockStatus Status {
            get {

                // Status is dereferenced fresh from the pointer syu returns on each read, so it
                // reflects the current native value.
                return *syu(LengthArticleStockPointer());
            }
        }

        public unsafe LengthArticleStock(H_LengthArticle1* pointer) : base((H_LengthArticle*)pointer)
        {
        }

        private unsafe H_LengthArticle1* LengthArticleStockPointer()
        {
            return (H_LengthArticle1*)pointer;
        }
    }
}
