using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// What the glass table needs besides the article: the U-value configuration and rights, the
    /// material, choice, prefix and currency lists, and the specific editing data (null outside
    /// that mode).
    /// </summary>
    public interface IHN_GlassTableInitialData
    {
        bool IsNew { get; set; }
        bool HasSpecialRights { get; }
        bool ComputingMethod_Is_DIN { get; }
        bool UValueConfig_UseAutomaticPsi { get; }
        bool UValueConfig_UserUValueEnabled { get; }
        double UValueConfig_MaxPsiGlass { get; }
        double UValueConfig_MaxPsiPanel { get; }
        double UValueConfig_MaxUGlass { get; }
        double UValueConfig_MaxUPanel { get; }
        int UValueConfig_GetAlphaPsSel_length { get; }
        IHN_GlassTablePropertiesFromIni PropertiesFromIni { get; }
        IHN_GlassTableSpecificEditingData SpecificEditingData { get; }
        IHN_GlassTableCallback GlassTableCallback { get; }
        List<HN_Currency> Currencies { get; }
        List<IHN_MaterialModel> GetMaterialListByParentType(int parentType);
        List<HN_DbIdFabricator> GetDbIdPrefixesList();
        IHN_ChoiceList GetChoiceListByCode(string code, bool createIfMissing);
    }
}
