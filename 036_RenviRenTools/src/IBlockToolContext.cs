namespace RenviRen.Tools
{
    using Welnevan.VisualModeler3.SceneGraph;
    using Welnevan.VisualModeler3.Utils;
    using Welnevan.VisualModeler3.Presentation.UI;
    using Welnevan.Commands;
    using Welnevan.Wireframe;
    using Welnevan.LibraryManager;

    /// <summary>
    /// This interface defines all methods and properties
    /// necessary for a Block Manipulation tool.
    /// </summary>
    public interface IBlockToolContext
    {
        /// <summary>
        /// The BuildingBlockPlacementTool.
        /// </summary>
        BuildingBlockPlacementTool PlacementTool { get; }

        /// <summary>
        /// The BuildingBlockSelectionTool.
        /// </summary>
        BuildingBlockSelectionTool SelectionTool { get; }

        /// <summary>
        /// The XnaControl.
        /// </summary>
        GraphicsControl XnaControl { get; }

        /// <summary>
        /// The current Workplane.
        /// </summary>
        VisualWorkplane Workplane { get; }

        /// <summary>
        /// The VisualScene.
        /// </summary>
        VisualScene Scene { get; }

        /// <summary>
        /// The ViewContext3D.
        /// </summary>
        IViewContext3D ViewContext { get; }

        /// <summary>
        /// The CommandStack.
        /// </summary>
        CommandStack CommandStack { get; }

        /// <summary>
        /// The ResourceValidator.
        /// </summary>
        IWireframeResourceValidator ResourceValidator { get; }

        /// <summary>
        /// LibraryManagerUC
        /// </summary>
        LibraryManagerUC LibraryManager { get; }
    }
}
