using System;
using System.Collections.Generic;

namespace Velranex
{
    /// <summary>
    /// The parts list dialog: the tree of the parts, the tree of the article types, the
    /// construction view and the output grid, each reporting its selection.
    /// </summary>
    public unsafe interface IHN_PartsListView
    {
        event Action<List<HN_PL_Part>> partsListTreeSelectionChanged;

        event Action<List<HN_PL_PartTypeContainer>> partListArticleTypeTreeSelectionChanged;

        event Action<List<IntPtr>> constructionViewSelectionChanged;

        event Action<bool> viewClosedEvent;

        event Action editConfiguration;

        event Action selectAll;

        event Action deselectAll;

        event Action<E_PartListTable> typeSelectionChanged;

        event Action<E_PartListTable, bool> typeVisibilityChanged;

        event Action<bool> acumulatedModeChanged;

        event Action<List<object>> itemsOnOutputGridWasRemoved;

        void FillCompletePartsListTree(HN_PL_Part completePartsList);

        void FillArticlesTypeTree(HN_PL_PartsTypesContainer partsTypesContainer);

        void UpdateSelectionOnPartListTree(List<HN_PL_Part> selectedParts);

        void UpdateSelectionOnArticleTypesTree(List<HN_PL_PartTypeContainer> selectedContainers);

        void UpdateSelectionOnConstructionView(List<HN_PL_GraphicRepresentation> graphicRepresentations);

        void UpdateAccumulatedMode(bool accumulatedMode);

        void UpdateTypes(List<IHN_PartList_Table> tables, E_PartListTable selectedType);

        void UpdateGridContent(IHN_PartList_Table table);

        /// <summary>True when the user accepted the edited configuration.</summary>
        bool EditConfiguration(H_PartsListInDGConfiguration* configuration);
    }
}
