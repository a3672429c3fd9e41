/*
 * Coordinates building-block editing: it creates the placement, balustrading placement and
 * selection tools and gives each one itself as both tool context and block controller. Each edit
 * method builds a command object and executes it on the command stack. The library panel chooses
 * the active tool. Selecting an item creates a block and hands it to the matching placement tool,
 * clearing the selection returns to the selection tool, and a double click places the item at
 * once. Before each add or move, the structure's chain factory is set to suit the kind of block.
 */
using System;
using RenviRen.Structure;
using Welnevan.ParametricBlocks;
using Welnevan.ParametricBlocks.Balustrading;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Commands;
using Ha = Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.LibraryManager;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace RenviRen.Tools
{
    public class BuildingBlockManager : IBlockController, IBlockToolContext, IDisposable
    {
        public Structure.Structure Structure { get; }

        public VisualScene Scene { get; }

        public GraphicsControl XnaControl { get; }

        public VisualWorkplane Workplane { get; }

        public BuildingBlockPlacementTool PlacementTool { get; }

        /// <summary>
        /// Places the balustrades chosen in the library.
        /// </summary>
        public BalustradingBlockPlacementTool BalustradingPlacementTool { get; }

        public BuildingBlockSelectionTool SelectionTool { get; }

        public IViewContext3D ViewContext { get; }

        public CommandStack CommandStack { get; }

        public IWireframeResourceValidator ResourceValidator { get; }

        public LibraryManagerUC LibraryManager { get; }


        public BuildingBlockManager(Structure.Structure structure, 
            VisualScene scene, 
            GraphicsControl xnaControl, 
            VisualWorkplane wp, 
            IViewContext3D viewCtx, 
            CommandStack cmdStack, 
            IWireframeResourceValidator resourceValidator,
            LibraryManagerUC libMgr)
        {
            Structure = structure;
            Scene = scene;
            XnaControl = xnaControl;
            Workplane = wp;
            ViewContext = viewCtx;
            // A null stack is replaced by a new one, so the edit methods never execute on a null
            // stack.
            CommandStack = cmdStack == null ? new CommandStack() : cmdStack;
            ResourceValidator = resourceValidator;
            LibraryManager = libMgr;            

            PlacementTool = new BuildingBlockPlacementTool(this.Structure, this, this);
            BalustradingPlacementTool = new BalustradingBlockPlacementTool(this.Structure, this, this);
            SelectionTool = new BuildingBlockSelectionTool(this.Structure, this, this);
            
            // Without a library panel, none of the three handlers is attached, and tool switching
            // is left to other code.
            if(this.LibraryManager != null) {
                this.Structure.Blocks.BuildingBlockAdded += OnBuildingBlockAdded;
                LibraryManager.SelectionChanged += LibraryManager_SelectionChanged;
                LibraryManager.ItemDoubleClick += LibraryManager_ItemDoubleClick;
            }
            
        }

        // clear the selection in the library once a block has been placed
        private void OnBuildingBlockAdded(Welnevan.ParametricBlocks.BuildingBlock block)
        {
            LibraryManager.SelectedElement = null;
        }

        private void LibraryManager_SelectionChanged(object sender, EventArgs e)
        {
            if (LibraryManager.SelectedElement != null) {
                // A new block instance is made from the library ID on every selection change; the
                // cast throws if the factory returns something other than a BuildingBlock.
                var block = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance(LibraryManager.SelectedElementID, ViewContext);
                // Balustrading blocks go to the tool that refreshes the camera frustum on mouse
                // move, and all other blocks go to the general tool.
                BuildingBlockPlacementTool tool = block is BalustradingBlock ? BalustradingPlacementTool : PlacementTool;
                tool.Block = block;
                XnaControl.UserTool = tool;
            }
            else {                
                // With nothing selected there is no block to place, so clicks return to selecting
                // existing blocks.
                XnaControl.UserTool = SelectionTool;
            }            
        }

        private void LibraryManager_ItemDoubleClick(object sender, LibraryManagerUC.ListViewItemEventArgs e)
        {
            // Places the selected item with zero offset and zero rotation, then switches to
            // selection and commits the scene before repainting.
            PlaceBuildingBlock(LibraryManager.SelectedElementID);
            XnaControl.UserTool = SelectionTool;
            Scene.CommitChanges(null);
            XnaControl.Invalidate();
        }

        /// <summary>
        /// The planar offset becomes the block origin at height zero; for example, an offset of (2,
        /// 3) gives Origo (2, 3, 0).
        /// </summary>
        public void PlaceBuildingBlock(string bbId, Vect2 offset = default(Vect2), double rotation = 0)
        {
            BuildingBlock b = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance(bbId, ViewContext);
            b.Origo = new Welnevan.Math.LinearAlgebra.Vect3(offset, 0);
            b.Rotation = rotation;
            SetChainFactory(b);
            var cmd = new AddBuildingBlockCommand(Structure, b);
            CommandStack.Execute(cmd);
        }

        public void PlaceBuildingBlock(BuildingBlock block, BuildingBlock snappedBlock = null)
        {
            SetChainFactory(block);
            var cmd = new AddBuildingBlockCommand(Structure, block, snappedBlock);
            CommandStack.Execute(cmd);
        }

        /// <summary>
        /// The chain factory follows the block being placed, not the one being removed.
        /// </summary>
        public void MoveBuildingBlock(BuildingBlock toDelete, BuildingBlock toPlace, BuildingBlock snappedBlock)
        {
            SetChainFactory(toPlace);
            var cmd = new MoveBuildingBlockCommand(Structure, toDelete, toPlace, snappedBlock);
            CommandStack.Execute(cmd);
        }

        /// <summary>
        /// A balustrade's chain is a balustrading chain (BalustradingBlock.Chain): a chain the
        /// structure makes for the block is made by the factory of its kind.
        /// </summary>
        private void SetChainFactory(BuildingBlock block)
        {
            // The factory stays set on the structure's block list after this call until the next
            // add or move replaces it, because the delete and update methods leave it alone.
            Structure.Blocks.ChainFactory = block is BalustradingBlock ? new BalustradingBlockChainFactory() : new BuildingBlockChainFactory();
        }

        public void DeleteBuildingBlock(BuildingBlock block)
        {
            var cmd = new DeleteBuildingBlockCommand(Structure, block);
            CommandStack.Execute(cmd);
        }

        public void DeleteBuildingBlockChain(BuildingBlockChain chain)
        {
            var cmd = new DeleteBuildingBlockChainCommand(Structure, chain);
            CommandStack.Execute(cmd);
        }

        public void UpdateBuildingBlockParameter(BuildingBlock pBuildingBlock, ObjectParameter pParamName, object pParamValue)
        {
            // The validator is passed through unchanged and may be null if the constructor
            // received none.
            var cmd = new UpdateBuildingBlockParametersCommand(Structure, pBuildingBlock, pParamName, pParamValue, ResourceValidator);
            CommandStack.Execute(cmd);
        }

        public void Dispose()
        {
            this.Structure.Blocks.BuildingBlockAdded -= OnBuildingBlockAdded;
            // The library handlers are detached only when a panel exists, just as they were
            // attached only in that case.
            if (this.LibraryManager != null) {
                LibraryManager.SelectionChanged -= LibraryManager_SelectionChanged;
                LibraryManager.ItemDoubleClick -= LibraryManager_ItemDoubleClick;
            }
        }
    }
}
