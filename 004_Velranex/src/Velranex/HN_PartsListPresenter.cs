/*
 * Keeps selection consistent across a parts tree, an article-type tree, a construction view and an
 * output grid, all reached through IHN_PartsListView. The constructor subscribes to the view's
 * events, and BindModelAndView then flattens the model's part and connector trees into lists and
 * fills the view; handlers find only empty lists until that has run. Each tree or view handler
 * applies the user's change to the model objects, which propagate it, then pushes the resulting
 * state back to the other views. While it pushes, the presenter sets _blockEvent so that view
 * events raised by those pushes are ignored. The last-selected lists hold the previous selection,
 * and the tree handlers diff against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;


namespace Velranex
{
    public partial class HN_PartsListPresenter : IDisposable
    {
        /// <summary>
        /// Starts as _Undefined and is changed only by OnTypeSelectionChanged; it decides which
        /// table the output grid shows.
        /// </summary>
        private E_PartListTable _selectedType = E_PartListTable._Undefined;
        /// <summary>
        /// Handlers that check this flag return without acting while it is true. Because
        /// UpdateOutputPartsList always leaves it false, callers that keep pushing after that call
        /// set it to true again.
        /// </summary>
        private bool _blockEvent = false;
        private IHN_PartsListView _partsListView = null;
        private IHN_PartsListModel _partsListModel = null;

        // Work with parts
        private HN_PL_PartsTypesContainer _partsTypesContainer;
        private HN_PL_Part _completePartsListCompositions;
        private HN_PL_PartConnectorComposition _partsConnectorCompositions;

        /// <summary>
        /// Filled by BindModelAndView and emptied by DisposeWatcher; every selection scan walks
        /// these lists rather than the trees.
        /// </summary>
        private List<HN_PL_PartTypeContainer> _flatPartsTypesContainers;
        private List<HN_PL_IncludedPart> _flatIncludedPartsList;
        private List<HN_PL_Part> _flatCompletePartsList;
        private List<HN_PL_GraphicRepresentation> _flatGraphicRepresentations;

        /// <summary>
        /// Snapshots of the selection after the last sync. They are rebuilt from the Selected flags
        /// on the model objects, not from what the view reported.
        /// </summary>
        private List<HN_PL_Part> _lastSelectedParts;
        private List<HN_PL_PartTypeContainer> _lastSelectedPartsContainers;

        /// <summary>
        /// Depth-first, parent before children. A part reached a second time is not added again,
        /// but its children are still walked.
        /// </summary>
        private void ExpandPartsListCompositionToFlatList(HN_PL_Part src, List<HN_PL_Part> dstList)
        {
            if (!dstList.Contains(src))
                dstList.Add(src);
            foreach (var part in src.GetChildrenParts())
                ExpandPartsListCompositionToFlatList(part, dstList);
        }

        /// <summary>
        /// A connector with no shared representation adds nothing, yet its children are still
        /// visited. Duplicate representations are skipped by the Contains check.
        /// </summary>
        private void ExpandConnectorsCompositionToFlatList(HN_PL_PartConnectorComposition src,
                                                              List<HN_PL_GraphicRepresentation> dstList)
        {
            if (src.GetSharedGraphicRepresentation() != null &&
                !dstList.Contains(src.GetSharedGraphicRepresentation()))
                dstList.Add(src.GetSharedGraphicRepresentation());
            foreach (var connector in src.GetChildrenParts())
                ExpandConnectorsCompositionToFlatList(connector, dstList);
        }

        /// <summary>
        /// Nothing is deduplicated here, so an included part returned by two parts appears twice.
        /// </summary>
        private void ExpandCompletePartsListToFlatIncludedPartsList(List<HN_PL_Part> src, List<HN_PL_IncludedPart> dst)
        {
            foreach (var part in src)
                dst.AddRange(part.GetIncludedPart());
        }
        
        private void UpdateLastSelectedParts()
        {
            bool _selected = true;
            _lastSelectedParts.Clear();
            // Reads the model state after propagation, so parts selected indirectly, for example
            // through a type container, are captured too.
            foreach (var part in _flatCompletePartsList)
                if (part.Selected() == _selected)
                    _lastSelectedParts.Add(part);
        }

        private void UpdateLastSelectedPartsTypeContainer()
        {
            bool _selected = true;
            _lastSelectedPartsContainers.Clear();
            foreach (var partsContainer in _flatPartsTypesContainers)
                if (partsContainer.Selected == _selected)
                    _lastSelectedPartsContainers.Add(partsContainer);
        }

        /// <summary>
        /// The table is fetched again on every call, so changes in the model or in accumulated mode
        /// show up in the grid.
        /// </summary>
        private void UpdateOutputPartsList()
        {           
            _blockEvent = true;
            // Update the contents shown on a specific grid (part/article/profil)
            IHN_PartList_Table _table = _partsListModel.GetTableByType(_selectedType);
            _partsListView.UpdateGridContent(_table);
            // Clears the flag unconditionally, even if the caller had set it beforehand.
            _blockEvent = false;
        }

        private void UpdateSelectionOnPartListTree()
        {
            bool _selected = true;
            List<HN_PL_Part> _selectedParts = new List<HN_PL_Part>();
            foreach (var part in _flatCompletePartsList)
                if (part.Selected() == _selected)
                    _selectedParts.Add(part);
            _partsListView.UpdateSelectionOnPartListTree(_selectedParts);
            // This scans the same flags again to refresh the snapshot, so the snapshot matches
            // what was just sent to the tree.
            UpdateLastSelectedParts();
        }

        private void UpdateSelectionOnArticleTypesTree()
        {
            bool _selected = true;
            List<HN_PL_PartTypeContainer> _selectedPartsTypesContainers = new List<HN_PL_PartTypeContainer>();
            foreach (var partContainer in _flatPartsTypesContainers)
            {
                // Container flags are recomputed from their parts. For example, a container with
                // part A unselected and part B selected becomes Selected; the break adds it only
                // once even if several of its parts are selected.
                partContainer.Selected = false;
                foreach (var part in partContainer.GetParts())
                    if (part.Selected() == _selected)
                    {                        
                        partContainer.Selected = true;
                        _selectedPartsTypesContainers.Add(partContainer);
                        break;
                    }
            }
            _partsListView.UpdateSelectionOnArticleTypesTree(_selectedPartsTypesContainers);
            UpdateLastSelectedPartsTypeContainer();
        }

        private void UpdateSelectionOnConstructionView()
        {
            // The whole flat list is passed, selected or not, and the view is left to read each
            // entry's own state.
            _partsListView.UpdateSelectionOnConstructionView(_flatGraphicRepresentations);
        }

        private void OnPartListTreeSelectionChanged(List<HN_PL_Part> selectedParts)
        {
            if (!_blockEvent)
            {
                // Diffs against the snapshot. For example, with last {A,B} and now {B,C}, A is
                // deselected, C is selected and B is left alone, so only changed parts trigger
                // propagation.
                foreach (var lastSelectedPart in _lastSelectedParts)
                    if (!selectedParts.Contains(lastSelectedPart))
                        lastSelectedPart.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(false);


                foreach (var part in selectedParts)
                    if (!_lastSelectedParts.Contains(part))
                        part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(true);

                UpdateLastSelectedParts();

                _blockEvent = true;
                UpdateSelectionOnConstructionView();
                // The flag is set again before UpdateOutputPartsList and again after it, because
                // that method clears it on exit.
                _blockEvent = true;
                UpdateOutputPartsList();
                _blockEvent = true;
                UpdateSelectionOnArticleTypesTree();
                _blockEvent = false;
            }
        }

        private void OnPartListArticleTypeTreeSelectionChanged(List<HN_PL_PartTypeContainer> selectedParts)
        {
            // An empty list is ignored completely, so clearing the article-type tree leaves the
            // model selection as it was.
            if (!_blockEvent && selectedParts.Count != 0)
            {
                foreach (var lastSelectedContainer in _lastSelectedPartsContainers)
                    if (!selectedParts.Contains(lastSelectedContainer))
                    {
                        // Each part of a container that is no longer selected is deselected with
                        // propagation, and ValidateParentSelection is then called on that same
                        // part.
                        foreach (var part in lastSelectedContainer.GetParts())
                        {
                            part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(false);
                            part.ValidateParentSelection();
                        }
                        lastSelectedContainer.Selected = false;
                    }


                foreach (var partContainer in selectedParts)
                    if (!_lastSelectedPartsContainers.Contains(partContainer))
                    {
                        foreach (var part in partContainer.GetParts())
                        {
                            part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(true);
                            part.ValidateParentSelection();
                        }
                        partContainer.Selected = true;
                    }
                UpdateLastSelectedPartsTypeContainer();

                _blockEvent = true;
                UpdateSelectionOnConstructionView();
                UpdateOutputPartsList();

                // The flag is set again because UpdateOutputPartsList just cleared it; without
                // this, the parts-tree update could re-enter OnPartListTreeSelectionChanged.
                _blockEvent = true;
                UpdateSelectionOnPartListTree();
                _blockEvent = false;
            }
        }                

        private unsafe void OnConstructionViewSelectionChanged(List<IntPtr> selectedObjects)
        {
            bool _selected = true;
            if (!_blockEvent)
            {
                // Each representation's own flag is compared with whether its native pointer is in
                // the reported list, and only mismatches are changed. For example, a selected
                // object missing from the list is deselected, and an unselected one present in it
                // is selected, each with propagation to parents.
                foreach (var g in _flatGraphicRepresentations)
                {
                    if(g.Selected() == _selected)
                    {
                        // Wrapping the native pointer in IntPtr lets Contains compare it by value
                        // against the list entries.
                        IntPtr _ptr = new IntPtr(g.GetNativeGraphObject());
                        if (!selectedObjects.Contains(_ptr))
                        {                            
                            g.SelectWithPropagationToParents(false);
                        }
                    }
                    else
                    {
                        IntPtr _ptr = new IntPtr(g.GetNativeGraphObject());
                        if (selectedObjects.Contains(_ptr)==_selected)
                        {
                            g.SelectWithPropagationToParents(true);
                        }
                    }
                }

                // The construction view is not pushed back to, since it is the source of this
                // change; only the two trees and the grid are refreshed.
                _blockEvent = true;
                UpdateSelectionOnPartListTree();
                UpdateSelectionOnArticleTypesTree();
                UpdateOutputPartsList();
                _blockEvent = false;
            }
        }

        private void OnViewClosed(bool saveModifications)
        {
            // The calls run in this order: model content, then modified selection, then the
            // content hash. Nothing is saved when the view is closed without saving.
            if (saveModifications)
            {
                _partsListModel.Save();
                _partsListModel.SaveModifiedSelection();
                _partsListModel.SaveContructionAndPartsListsContentHash();
            }
        }

        private unsafe void OnEditConfiguration()
        {
            bool _accept = true;
            // The dialog edits a copy, so cancelling leaves the model's configuration untouched.
            H_PartsListInDGConfiguration* _configuration = _partsListModel.GetConfigurationCopy();

            if (_partsListView.EditConfiguration(_configuration) == _accept)
            {                
                _partsListModel.SetConfiguration(_configuration);
                _partsListView.UpdateTypes(_partsListModel.GetTablesModel().GetTables(), _selectedType);
            }

            // The copy is released with lfm and delete whether or not it was accepted, after any
            // SetConfiguration call has finished with it.
            if (_configuration != null)
            {
                global::Module1.lfm(_configuration);
                global::Module1.delete((void*)_configuration, 72UL);
            }
        }

        private void OnSelectAll()
        {
            bool _selected = true;

            // Representations are updated before _blockEvent is set. Parts, containers, both
            // trees, the construction view and the grid are then forced to selected without any
            // per-item checks.
            foreach (var g in _flatGraphicRepresentations)
                g.SelectWithPropagationToParents(_selected);

            _blockEvent = true;
            List<HN_PL_Part> _selectedParts = new List<HN_PL_Part>();
            foreach (var part in _flatCompletePartsList)
            {
                part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(_selected);
                _selectedParts.Add(part);
            }
            _partsListView.UpdateSelectionOnPartListTree(_selectedParts);
            UpdateLastSelectedParts();

            List<HN_PL_PartTypeContainer> _selectedPartsTypesContainers = new List<HN_PL_PartTypeContainer>();
            foreach (var partContainer in _flatPartsTypesContainers)
            {
                partContainer.Selected = _selected;
                _selectedPartsTypesContainers.Add(partContainer);
            }
            _partsListView.UpdateSelectionOnArticleTypesTree(_selectedPartsTypesContainers);
            UpdateLastSelectedPartsTypeContainer();

            UpdateSelectionOnConstructionView();
            UpdateOutputPartsList();
            _blockEvent = false;
        }

        private void OnDeselectAll()
        {
            bool _selected = false;
            // Mirrors OnSelectAll with false; empty lists are sent to both trees so that nothing
            // is shown as selected.
            foreach (var g in _flatGraphicRepresentations)
                g.SelectWithPropagationToParents(_selected);

            _blockEvent = true;
            foreach (var part in _flatCompletePartsList)
                part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(_selected);
            List<HN_PL_Part> _selectedParts = new List<HN_PL_Part>();
            _partsListView.UpdateSelectionOnPartListTree(_selectedParts);
            UpdateLastSelectedParts();

            List<HN_PL_PartTypeContainer> _selectedPartsTypesContainers = new List<HN_PL_PartTypeContainer>();
            foreach (var partContainer in _flatPartsTypesContainers)
                partContainer.Selected = _selected;
            _partsListView.UpdateSelectionOnArticleTypesTree(_selectedPartsTypesContainers);
            UpdateLastSelectedPartsTypeContainer();

            UpdateSelectionOnConstructionView();
            UpdateOutputPartsList();
            _blockEvent = false;
        }

        private void OnTypeSelectionChanged(E_PartListTable selectedType)
        {
            // The blocking around UpdateTypes in BindModelAndView relies on this check, so a
            // typeSelectionChanged raised during that call does not overwrite _selectedType.
            if (!_blockEvent)
            {
                _selectedType = selectedType;               
                IHN_PartList_Table _table = _partsListModel.GetTableByType(selectedType);
                _partsListView.UpdateGridContent(_table);
            }
        }


        private void OnAcumulatedModeChanged(bool acumulatedMode)
        {
            if (!_blockEvent)
            {
                // Accumulation is applied in the model, and the grid then re-reads the table of
                // the type already shown.
                _partsListModel.SetAccumulatedMode(acumulatedMode);
                IHN_PartList_Table _table = _partsListModel.GetTableByType(_selectedType);
                _partsListView.UpdateGridContent(_table);
            }
        }

        private void OnItemsOnOutputGridWasRemoved(List<object> removedItems)
        {
            foreach (var removedItem in removedItems)
            {
                // Only items whose direct base type is exactly HN_PartList_Part are handled.
                // Instances of HN_PartList_Part itself, or of types derived from it more deeply,
                // are skipped.
                if (removedItem.GetType().BaseType.Equals(typeof(HN_PartList_Part)))
                {
                    HN_PL_IncludedPart _includedPart = ((HN_PartList_Part)removedItem).GetOwner();
                    if (_includedPart != null)
                    {
                        _includedPart.SelectWithPropagationToGraphicsRepresentations(false);

                        // A removed included part is deselected in the graphics, and its parent
                        // part is then validated: first against its included parts, then up its
                        // own parent chain.
                        if (_includedPart.GetParentPart() != null)
                        {
                            _includedPart.GetParentPart().ValidateSelectionByIncludedPart();
                            _includedPart.GetParentPart().ValidateParentSelection();
                        }
                    }

                }
            }
            // The grid is not refreshed here, since the removal came from the grid itself.
            _blockEvent = true;
            UpdateSelectionOnPartListTree();
            UpdateSelectionOnArticleTypesTree();
            UpdateSelectionOnConstructionView();
            _blockEvent = false;
        }

        private unsafe void OnTypeVisibilityChanged(E_PartListTable selectedType, bool typeVisible)
        {
            // Not guarded by _blockEvent. Visibility is always stored; the native configuration is
            // updated only when a table exists for the type.
            _partsListModel.GetTablesModel().SetVisible(selectedType, typeVisible);

            H_PartsListInDGConfiguration* tempConfiguration;
            IHN_PartList_Table _table = _partsListModel.GetTablesModel().GetTableByType(selectedType);
            if (_table != null)
            {
                tempConfiguration = _partsListModel.GetConfigurationCopy();
                // The table's native type configuration is written into a copy, the copy is stored
                // in the model, and the copy is then freed, following the same pattern as
                // OnEditConfiguration.
                global::Module1.lqe(tempConfiguration, _table.GetNativeTypeConfiguration());
                _partsListModel.SetConfiguration(tempConfiguration);
                if (tempConfiguration != null)
                {
                    global::Module1.lfm(tempConfiguration);
                    global::Module1.delete((void*)tempConfiguration, 72UL);
                }
            }
        }

        public HN_PartsListPresenter(IHN_PartsListView partsListView, IHN_PartsListModel partsListModel)
        {
            _partsListModel = partsListModel;
            _partsListView = partsListView;

            // The lists are created empty here so that handlers fired before BindModelAndView
            // iterate nothing instead of throwing.
            _flatPartsTypesContainers = new List<HN_PL_PartTypeContainer>();
            _flatIncludedPartsList = new List<HN_PL_IncludedPart>();
            _flatCompletePartsList = new List<HN_PL_Part>();
            _flatGraphicRepresentations = new List<HN_PL_GraphicRepresentation>();
            _lastSelectedPartsContainers = new List<HN_PL_PartTypeContainer>();
            _lastSelectedParts = new List<HN_PL_Part>();

            // Every view event is wired to a handler here; DisposeWatcher nulls the view reference
            // but does not unsubscribe them.
            partsListView.partsListTreeSelectionChanged += OnPartListTreeSelectionChanged;
            partsListView.partListArticleTypeTreeSelectionChanged += OnPartListArticleTypeTreeSelectionChanged;
            partsListView.constructionViewSelectionChanged += OnConstructionViewSelectionChanged;
            partsListView.viewClosedEvent += OnViewClosed;
            partsListView.editConfiguration += OnEditConfiguration;
            partsListView.selectAll += OnSelectAll;
            partsListView.deselectAll += OnDeselectAll;
            partsListView.typeSelectionChanged += OnTypeSelectionChanged;
            partsListView.typeVisibilityChanged += OnTypeVisibilityChanged;
            partsListView.acumulatedModeChanged += OnAcumulatedModeChanged;
            partsListView.itemsOnOutputGridWasRemoved += OnItemsOnOutputGridWasRemoved;
        }

        public void BindModelAndView()
        {
            _completePartsListCompositions = _partsListModel.GetCompletePartsList();
            _partsConnectorCompositions = _partsListModel.GetCompleteConnectors();

            // Order matters here: included parts and type containers are derived from the flat
            // parts list, so that list must be filled first.
            ExpandPartsListCompositionToFlatList(_completePartsListCompositions, _flatCompletePartsList);
            ExpandConnectorsCompositionToFlatList(_partsConnectorCompositions, _flatGraphicRepresentations);
            ExpandCompletePartsListToFlatIncludedPartsList(_flatCompletePartsList, _flatIncludedPartsList);
            _partsTypesContainer = CreatePartsListWithArticleTypes(_flatCompletePartsList);

            _partsListView.FillCompletePartsListTree(_completePartsListCompositions);
            _partsListView.FillArticlesTypeTree(_partsTypesContainer);
            // The flag covers the tree updates and the type list. It is cleared before the table
            // is fetched and set again around the grid fill.
            _blockEvent = true;
            UpdateSelectionOnPartListTree();
            UpdateSelectionOnArticleTypesTree();
            UpdateLastSelectedParts();

            _partsListView.UpdateAccumulatedMode(_partsListModel.AcumulatedMode());
            _partsListView.UpdateSelectionOnConstructionView(_flatGraphicRepresentations);

            _blockEvent = true;
            _partsListView.UpdateTypes(_partsListModel.GetTablesModel().GetTables(), _selectedType);
            _blockEvent = false;
            IHN_PartList_Table _table = _partsListModel.GetTableByType(_selectedType);
            _blockEvent = true;
            _partsListView.UpdateGridContent(_table);
            _blockEvent = false;
        }

        /// <summary>
        /// Both branches run the same clean-up.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing) 
        {
            if (disposing)
            {
                DisposeWatcher();
            }
            else
            {
                DisposeWatcher();
            }
        }

        /// <summary>
        /// References are nulled and lists are cleared rather than replaced, so the list fields
        /// stay non-null after disposal.
        /// </summary>
        private void DisposeWatcher() 
        {
            if (this._partsListView != null) 
            {
                this._partsListView = null;
            }
            if (this._partsListModel != null)
            {
                this._partsListModel = null;
            }
            if (this._partsTypesContainer != null)
            {
                this._partsTypesContainer = null;
            }
            if (this._completePartsListCompositions != null)
            {
                this._completePartsListCompositions = null;
            }
            if (this._partsConnectorCompositions != null)
            {
                this._partsConnectorCompositions = null;
            }
            _flatPartsTypesContainers.Clear();
            _flatIncludedPartsList.Clear();
            _flatCompletePartsList.Clear();
            _flatGraphicRepresentations.Clear();
            _lastSelectedParts.Clear();
            _lastSelectedPartsContainers.Clear();        
        }

        public void Dispose() 
        {
            this.Dispose(true);
            // The finalizer call is suppressed because the clean-up has already run.
            System.GC.SuppressFinalize(this);
        }
    }
}
