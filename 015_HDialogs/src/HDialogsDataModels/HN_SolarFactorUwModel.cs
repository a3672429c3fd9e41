/*
 * Solar factor and U-value settings. Psi, Ug and Alpha each hold a value, the index picked in its
 * choice table, and that table's code; G, TI, the glazing type and two Alpha flags sit beside
 * them. Every setter announces its change through the notify base, and the class computes nothing
 * and checks no ranges.
 */
namespace HDialogsDataModels
{
    public class HN_SolarFactorUwModel : HN_NotifyModel, IHN_SolarFactorUwModel
    {
        /// <summary>
        /// The glazing type starts as GlassType.
        /// </summary>
        private H_COMMON_GLOB_GlazingType _fixedGlazingType = H_COMMON_GLOB_GlazingType.GlassType;
        private double _psi;
        /// <summary>
        /// All three selection indexes start at -1 and are independent of the values, so setting an
        /// index does not change Psi, Ug or Alpha.
        /// </summary>
        private int _psiSelIndex = -1;
        private double _ug;
        private int _ugSelIndex = -1;
        private double _alpha;
        private int _alphaSelIndex = -1;
        private bool _alphaFieldsAreReadOnly;
        /// <summary>
        /// Backs AlphaUndefinedBecauseSurfaceFinishIsVariable; the change event carries the
        /// property's name, not the field's.
        /// </summary>
        private bool _alphaUndefined;
        private double _g;
        private double _ti;

        /// <summary>
        /// The table codes are fixed at construction, with PSI, UG and ALPHA as defaults.
        /// </summary>
        public HN_SolarFactorUwModel(string psiTableChoiceCode = "PSI", string ugTableChoiceCode = "UG", string alphaTableChoiceCode = "ALPHA")
        {
            PsiTableChoiceCode = psiTableChoiceCode;
            UgTableChoiceCode = ugTableChoiceCode;
            AlphaTableChoiceCode = alphaTableChoiceCode;
        }

        public H_COMMON_GLOB_GlazingType FixedGlazingType
        {
            get { return _fixedGlazingType; }
            set { Set(ref _fixedGlazingType, value, nameof(FixedGlazingType)); }
        }

        public double Psi
        {
            get { return _psi; }
            set { Set(ref _psi, value, nameof(Psi)); }
        }

        public int PsiSelIndex
        {
            get { return _psiSelIndex; }
            set { Set(ref _psiSelIndex, value, nameof(PsiSelIndex)); }
        }

        public string PsiTableChoiceCode { get; }

        public double Ug
        {
            get { return _ug; }
            set { Set(ref _ug, value, nameof(Ug)); }
        }

        public int UgSelIndex
        {
            get { return _ugSelIndex; }
            set { Set(ref _ugSelIndex, value, nameof(UgSelIndex)); }
        }

        public string UgTableChoiceCode { get; }

        public double Alpha
        {
            get { return _alpha; }
            set { Set(ref _alpha, value, nameof(Alpha)); }
        }

        public int AlphaSelIndex
        {
            get { return _alphaSelIndex; }
            set { Set(ref _alphaSelIndex, value, nameof(AlphaSelIndex)); }
        }

        public string AlphaTableChoiceCode { get; }

        public bool AlphaFieldsAreReadOnly
        {
            get { return _alphaFieldsAreReadOnly; }
            set { Set(ref _alphaFieldsAreReadOnly, value, nameof(AlphaFieldsAreReadOnly)); }
        }

        public bool AlphaUndefinedBecauseSurfaceFinishIsVariable
        {
            get { return _alphaUndefined; }
            set { Set(ref _alphaUndefined, value, nameof(AlphaUndefinedBecauseSurfaceFinishIsVariable)); }
        }

        public double G
        {
            get { return _g; }
            set { Set(ref _g, value, nameof(G)); }
        }

        public double TI
        {
            get { return _ti; }
            set { Set(ref _ti, value, nameof(TI)); }
        }
    }
}
