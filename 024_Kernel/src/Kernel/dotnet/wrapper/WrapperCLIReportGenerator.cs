/*
 * Defines report-context wrappers around native EPD and LCA data, plus a plain holder.
 * LCARecyclingIndicator looks up indicator values by exact name. EPD lazily builds and caches
 * material lists and indicator wrappers from its native pointer. FramePart reinterprets its part
 * pointer as a frame-part pointer, and LCATransport reads two native fields on demand.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using static NativeMethods;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 380, DefaultLabel = "LCA Recylcing Indicator")]
    public partial class LCARecyclingIndicator : ContextBase
    {
        private List<LCAValue> _allIndicators;

        [ContextProperty(TranslateID = 381, DefaultLabel = "GGA")]
        public double SeparatelyCollectedWaste
        {

            get
            {
                // Each share property is a lookup keyed by an exact label string. A different
                // spelling yields 0 instead of an error.
                return this.getLCA("Getrennt gesammelt Abfalltyp");
            }
        }

        [ContextProperty(TranslateID = 382, DefaultLabel = "GBG")]
        public double MixedConstructionWaste
        {

            get
            {
                return this.getLCA("Als gemischter Bauabfall gesammelt");
            }
        }

        [ContextProperty(TranslateID = 383, DefaultLabel = "ZWV")]
        public double ReuseShare
        {

            get
            {
                return this.getLCA("Zur Wiederverwendung");
            }
        }

        [ContextProperty(TranslateID = 384, DefaultLabel = "ZRD")]
        public double RecyclingShare
        {

            get
            {
                return this.getLCA("Zum Recycling (D)");
            }
        }

        [ContextProperty(TranslateID = 385, DefaultLabel = "ZERGC3")]
        public double EnergyRecoveryShare
        {

            get
            {
                return this.getLCA("Zur Energierückgewinnung (C3)");
            }
        }

        [ContextProperty(TranslateID = 386, DefaultLabel = "ZDC4")]
        public double LandfillShare
        {

            get
            {
                return this.getLCA("Zur Deponierung (C4)");
            }
        }

        [ContextProperty(TranslateID = 387, DefaultLabel = "ZTVC4")]
        public double ThermalRecoveryShare
        {

            get
            {
                return this.getLCA("Zur thermischen Verwertung (C4)");
            }
        }

        /// <summary>
        /// Does a linear search over AllIndicators using case-sensitive ordinal string equality.
        /// The first match in enumeration order wins, so duplicate names return the earlier value,
        /// and no match or an empty sequence returns 0. Example: entries for "Zum Recycling (D)"
        /// with values 0.4 then 0.6 make RecyclingShare 0.4.
        /// </summary>
        private double getLCA(string name)
        {
            foreach (var lca in AllIndicators)
                if (lca.Name == name)
                    return lca.Value;
            return 0;
        }

    }
    [ContextClass(TranslateID = 143, DefaultLabel = "EPD")]
    public partial class EPD : ContextBase
    {

        /// <summary>
        /// Each list stays null until its property is first read. After that the same list instance
        /// is returned, so later native changes are not seen and edits made by callers persist.
        /// </summary>
        private List<Material> _sashAndFrames;
        private List<Material> _gaskets;
        private List<Material> _infills;
        private List<Material> _accessories;
        private List<Material> _all;

        private LCAMaterialIndicator _lcaMaterialIndicator;
        private LCARecyclingIndicator _lcaRecyclingIndicator;

        [ContextProperty(TranslateID = 144, DefaultLabel = "Sash and frames")]
        public unsafe List<Material> SashAndFrames {
            get {

                if (_sashAndFrames == null)
                {
                    // osh turns the native collection from swv into a managed list. If osh returns
                    // null, the cache stays empty and the next read calls native code again.
                    _sashAndFrames = osh(swv(pointer));
                }
                return _sashAndFrames;
            }
        }

        [ContextProperty(TranslateID = 145, DefaultLabel = "Gaskets")]
        public unsafe List<Material> Gaskets {
            get {

                if (_gaskets == null)
                {
                    _gaskets = osh(swu(pointer));
                }
                return _gaskets;
            }
        }

        [ContextProperty(TranslateID = 105, DefaultLabel = "Infills")]
        public unsafe  List<Material> Infills {
            get {

                if (_infills == null)
                {
                    _infills = osh(swt(pointer));
                }
                return _infills;
            }
        }

        [ContextProperty(TranslateID = 146, DefaultLabel = "Accessories")]
        public unsafe List<Material> Accessories {
            get {

                if (_accessories == null)
                {
                    _accessories = osh(sws(pointer));
                }
                return _accessories;
            }
        }

        [ContextProperty(TranslateID = 147, DefaultLabel = "All")]
        public unsafe List<Material> All {
            get {

                if (_all == null)
                {
                    // All is fetched separately through swr, so it is not assembled from the four
                    // category lists above and can be read without loading them.
                    _all = osh(swr(pointer));
                }
                return _all;
            }
        }

        [ContextProperty(TranslateID = 148, DefaultLabel = "LCA Material Indicator")]
        public unsafe LCAMaterialIndicator LCAMaterialIndicator {
            get {

                if (_lcaMaterialIndicator == null)
                {
                    // Built at most once per EPD and shares its native pointer; later reads return
                    // this same instance.
                    _lcaMaterialIndicator = new LCAMaterialIndicator(pointer);
                }
                return _lcaMaterialIndicator;
            }
        }

        [ContextProperty(TranslateID = 149, DefaultLabel = "LCA Recycling Indicator")]
        public unsafe LCARecyclingIndicator LCARecyclingIndicator {
            get {

                if (_lcaRecyclingIndicator == null)
                {
                    _lcaRecyclingIndicator = new LCARecyclingIndicator(pointer);
                }
                return _lcaRecyclingIndicator;
            }
        }
    }

    [ContextClass(TranslateID = 179, DefaultLabel = "Irregular Shape Info")]
    public class IrregularShapeInfo
    {

        private int _number;
        private double _price;
        private string _description;
        private bool _exists;

        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public string Description
        {
            get {

                return _description;
            }
        }

        [ContextProperty(TranslateID = 111, DefaultLabel = "Price")]
        public double Price {
            get {
                return _price;
            }
        }

        [ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public int Number {
            get {

                return _number;
            }
        }

        [ContextProperty(TranslateID = 180, DefaultLabel = "Exists")]
        public bool Exists
        {
           [return: MarshalAs(UnmanagedType.U1)]
            get {
                return _exists;
            }
        }

        /// <summary>
        /// Starts in the non-existing state: number and price 0, Exists false, and Description left
        /// null.
        /// </summary>
        public IrregularShapeInfo()
        {
            _number = 0;
            this._price = 0;
            this._exists = false;
        }

    }

    /// <summary>
    /// FramePart keeps its frame-part pointer in the base H_Part field. FramePartPointer casts it
    /// back for the frame-specific accessors, while Quantity passes the base pointer unchanged.
    /// </summary>
    [ContextClass(TranslateID = 152, DefaultLabel = "Frame Part")]
    public class FramePart : Part
    {

        [ContextProperty(TranslateID = 153, DefaultLabel = "Form Sheet")]
        public unsafe string FormSheet {
            get {

                // Chains three native calls: sxe on the frame part gives an object whose sxc text
                // sku turns into a managed string.
                return new string(sku(sxc(sxe(FramePartPointer()))));
            }
        }

        [ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
        public unsafe int Quantity {
            get {

                return sxd(pointer);
            }
        }

        [ContextProperty(TranslateID = 112, DefaultLabel = "Height")]
        public unsafe double Height {
            get {

                return sxg(FramePartPointer());
            }
        }

        [ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
        public unsafe double Width {
            get {

                return sxf(FramePartPointer());
            }
        }

        [ContextProperty(TranslateID = 156, DefaultLabel = "Letter")]
        public unsafe string Letter {
            get {

                // Letter text goes through slu rather than sku before becoming a managed string.
                return new string(slu(sxh(FramePartPointer())));
            }
        }

        /// <summary>
        /// The cast to H_Part* is how a frame part fits the Part base. FramePartPointer relies on
        /// this constructor, the only one shown, having received an H_FramePart*.
        /// </summary>
        public unsafe FramePart(H_FramePart* p) : base((H_Part*)p)
        {
        }

        private unsafe H_FramePart* FramePartPointer()
        {
            return (H_FramePart*)pointer;
        }
    }
    /// <summary>
    /// A read-through view: it keeps the native pointer it was given, has no Release, and queries
    /// type and distance on every access.
    /// </summary>
    [ContextClass(TranslateID = 388, DefaultLabel = "LCA Transport")]
    public class LCATransport
    {

        private unsafe H_LCATransport* _pointer;

        [ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public unsafe int Type {
            get {

                return sxo(_pointer);
            }
        }

        [ContextProperty(TranslateID = 390, DefaultLabel = "Distance (km)")]
        public unsafe double Distance {
            get {

                return sxl(_pointer);
            }
        }

        public unsafe LCATransport(H_LCATransport* c)
        {
            this._pointer = c;
        }
    }
}
