namespace Welnevan.ParametricBlocks {
    
    
    /// <summary>
    /// Represents the type of boundary edge on face with automated connection enabled
    /// </summary>
    public enum ConnectionFaceEdgeType {
        
        /// <summary>
        /// Indicates that edge is NOT a connection face
        /// </summary>
        NotConnectionFaceEdge = 0,
        
        /// <summary>
        /// Indicates that edge lies on a wall face
        /// </summary>
        WallEdge = 1,
        
        /// <summary>
        /// Indicates that edge lies on a roof face
        /// </summary>
        RoofEdge = 2,
        
        /// <summary>
        /// Indicates that edge connects wall and roof
        /// </summary>
        BackEdge = 3,
        
        /// <summary>
        /// Indicates that edge represents ground edge
        /// </summary>
        GroundEdge = 4,
    }
}
