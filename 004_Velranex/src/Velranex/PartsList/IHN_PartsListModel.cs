namespace Velranex
{
    /// <summary>The parts list of a construction as the kernel computes it, with its output tables and configuration.</summary>
    public unsafe interface IHN_PartsListModel
    {
        HN_PL_Part GetCompletePartsList();

        HN_PL_PartConnectorComposition GetCompleteConnectors();

        IHN_PartList_TablesModel GetTablesModel();

        IHN_PartList_Table GetTableByType(E_PartListTable type);

        bool AcumulatedMode();

        void SetAccumulatedMode(bool accumulatedMode);

        /// <summary>A copy of the configuration (72 bytes) that the caller releases.</summary>
        H_PartsListInDGConfiguration* GetConfigurationCopy();

        void SetConfiguration(H_PartsListInDGConfiguration* configuration);

        void Save();

        void SaveModifiedSelection();

        void SaveContructionAndPartsListsContentHash();
    }
}
