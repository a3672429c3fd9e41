namespace Welnevan.ParametricBlocks.Balustrading {
    
    
    /// <summary>
    /// This adds operations that refresh a chain and a wireframe object from their slab contour.
    /// </summary>
    public interface IBalustradingBlockController : IBlockController {
        
        void UpdateChainFromSlabContour(BalustradingBlockChain chain);
        
        void UpdateWireframeObjectFromSlabContour(BalustradingWireframeObject wireframeObject);
    }
    
    /// <summary>
    /// Defines type of the vertex in slab contour.
    /// </summary>
    public enum NodeStatuses {
        
        /// <summary>
        /// Represents midway vertex on balustrading line (not intended to construct posts)
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Post that was automatically created by wireframe building routine. Expected to arise upon switching original edges for any reason.
        /// </summary>
        Post = 1,
        
        /// <summary>
        /// Vertex which status was defined and applied by the user.
        /// </summary>
        WallConnection = 2,

        // The names the balustrading selection tool uses.
        WallContourNode = WallConnection,
        Null = None,
    }
}
