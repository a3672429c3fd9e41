/*
 * Gathers everything a caller must fill before the glass table opens: flags and limits, callbacks,
 * currencies, materials, id prefixes and choice lists keyed by code. The flag properties are plain
 * setters with no checks. Lists are created with the object and only filled in place. Choice lists
 * are created lazily on first request, and the same instance is handed back on every later call.
 */
using System.Collections.Generic;
using System.Linq;

namespace HDialogsDataModels
{
    /// <summary>
    /// The initial data as the program fills it before opening the glass table.
    /// </summary>
    public class HN_GlassTableInitialData : IHN_GlassTableInitialData, IHN_GlassTablePropertiesFromIni
    {
        /// <summary>
        /// Keyed by code; only GetChoiceListByCode adds to it, at most once per code.
        /// </summary>
        private readonly Dictionary<string, IHN_ChoiceList> _choiceLists = new Dictionary<string, IHN_ChoiceList>();

        public bool IsNew { get; set; }
        public bool HasSpecialRights { get; set; }
        public bool ComputingMethod_Is_DIN { get; set; }
        public bool UValueConfig_UseAutomaticPsi { get; set; }
        public bool UValueConfig_UserUValueEnabled { get; set; }
        public double UValueConfig_MaxPsiGlass { get; set; }
        public double UValueConfig_MaxPsiPanel { get; set; }
        public double UValueConfig_MaxUGlass { get; set; }
        public double UValueConfig_MaxUPanel { get; set; }
        public int UValueConfig_GetAlphaPsSel_length { get; set; }
        public bool GlazingSurchargesEnabled { get; set; }
        public bool UValueConfig_SolarFactorEnabledIni { get; set; }

        /// <summary>
        /// Returns this same object seen through its ini interface, so what a caller sets on it is
        /// what ini readers see.
        /// </summary>
        public IHN_GlassTablePropertiesFromIni PropertiesFromIni
        {
            get { return this; }
        }

        public IHN_GlassTableSpecificEditingData SpecificEditingData { get; set; }
        public IHN_GlassTableCallback GlassTableCallback { get; set; }
        public List<HN_Currency> Currencies { get; } = new List<HN_Currency>();
        public List<IHN_MaterialModel> Materials { get; } = new List<IHN_MaterialModel>();
        public List<HN_DbIdFabricator> DbIdPrefixes { get; } = new List<HN_DbIdFabricator>();

        /// <summary>
        /// Builds a new list on each call, possibly empty; for example, materials with parent types
        /// 1, 2, 1 and argument 1 give the first and third.
        /// </summary>
        public List<IHN_MaterialModel> GetMaterialListByParentType(int parentType)
        {
            return Materials.Where(m => m.ParentType == parentType).ToList();
        }

        /// <summary>
        /// Hands out the live list, so additions through it change DbIdPrefixes.
        /// </summary>
        public List<HN_DbIdFabricator> GetDbIdPrefixesList()
        {
            return DbIdPrefixes;
        }

        /// <summary>
        /// The list stays the same object, so values added to it stay for the next caller.
        /// </summary>
        public IHN_ChoiceList GetChoiceListByCode(string code, bool createIfMissing)
        {
            IHN_ChoiceList list;
            // On a miss with createIfMissing false, TryGetValue leaves list null, and null is
            // returned; a null code makes the dictionary throw.
            if (!_choiceLists.TryGetValue(code, out list) && createIfMissing)
            {
                // Example: ("A", true) creates and stores a list, and a later ("A", false) returns
                // that same object.
                list = new HN_ChoiceList(code);
                _choiceLists.Add(code, list);
            }
            return list;
        }
    }
}
