namespace Welnevan.ParametricBlocks {
    
    
    /// <summary>
    /// Defines building block connection side
    /// </summary>
    public enum ConnectionSide {
        
        /// <summary>
        /// Central side
        /// </summary>
        Neutral = 0,
        
        /// <summary>
        /// Left Side
        /// </summary>
        Left = 1,
        
        /// <summary>
        /// Right Side
        /// </summary>
        Right = 2,
        
        /// <summary>
        /// Pergola Left Side
        /// </summary>
        PergolaLeft = 3,
        
        /// <summary>
        /// Pergola Right Side
        /// </summary>
        PergolaRight = 4,
        
        /// <summary>
        /// Pergola Front Side
        /// </summary>
        PergolaFront = 5,
        
        /// <summary>
        /// Pergola Back Side
        /// </summary>
        PergolaBack = 6,

        /// <summary>
        /// The side by which a block hangs from the root of its chain.
        /// </summary>
        Root = 7,
    }
}
