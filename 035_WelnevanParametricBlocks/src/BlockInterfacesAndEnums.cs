namespace Welnevan.ParametricBlocks {
    
    
    /// <summary>
    /// Offset function to be attached to block
    /// </summary>
    /// <returns></returns>
    public delegate Welnevan.Math.LinearAlgebra.Vect3 OffsetCalculator();
    
    /// <summary>
    /// Controller for Building Blocks
    /// </summary>
    public interface IBlockController {
        
        /// <summary>
        /// Places a BuildingBlock and performs contour snap operation
        /// </summary>
        /// <param name="bbId">BuildingBlock ID</param>
        void PlaceBuildingBlock(string bbId, Welnevan.Math.LinearAlgebra.Vect2 offset = default(Welnevan.Math.LinearAlgebra.Vect2), double rotation = 0);
        
        /// <summary>
        /// Adds a new block and snaps it to the contour
        /// </summary>
        /// <param name="block">BuildingBlock to be snapped</param>
        /// <param name="snappedBlock">Preffered neighbour that is snapped to</param>
        void PlaceBuildingBlock(BuildingBlock block, BuildingBlock snappedBlock = null);
        
        /// <summary>
        /// Moves a BuildingBlock and performs contour snap operation
        /// </summary>
        /// <param name="toDelete">Block to be deleted</param>
        /// <param name="toPlace">Block to be placed</param>
        /// <param name="snappedBlock">Preffered neighbour that is snapped to</param>
        void MoveBuildingBlock(BuildingBlock toDelete, BuildingBlock toPlace, BuildingBlock snappedBlock);
        
        /// <summary>
        /// Removes a BuildingBlock
        /// </summary>
        /// <param name="block">Block to be deleted</param>
        void DeleteBuildingBlock(BuildingBlock block);
        
        /// <summary>
        /// Removes the whole BuildingBlock chain associated with cotext block
        /// </summary>
        /// <param name="chain">Chain to delete</param>
        void DeleteBuildingBlockChain(BuildingBlockChain chain);
        
        /// <summary>
        /// Updates BuildingBlock parameter
        /// </summary>
        /// <param name="pBuildingBlock">Block to be modifiede</param>
        /// <param name="pParamName">Parameter to be modified</param>
        /// <param name="pParamValue">New parameter value</param>
        void UpdateBuildingBlockParameter(BuildingBlock pBuildingBlock, ObjectParameter pParamName, object pParamValue);
    }
    
    /// <summary>
    /// Factory interface to construct any Parametric Object to use by any application
    /// </summary>
    public interface IParametricBlocksFactory {
        
        /// <summary>
        /// Creates class instance based of product name
        /// </summary>
        /// <param name="pClassName">class name to be instantiated</param>
        /// <param name="pViewContext">optional view context to create instance</param>
        /// <returns>built class instance</returns>
        object CreateClassInstance(string pClassName, Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null);
    }
    
    /// <summary>
    /// ENUM of Object Parameters
    /// </summary>
    public enum ObjectParameter {
        
        /// <summary>
        /// Object Depth
        /// </summary>
        Depth = 0,
        
        /// <summary>
        /// Object Width
        /// </summary>
        Width = 1,
        
        /// <summary>
        /// Object Height
        /// </summary>
        Height = 2,
        
        /// <summary>
        /// Object Length
        /// </summary>
        Length = 3,
        
        /// <summary>
        /// Building object Radius
        /// </summary>
        Radius = 4,
        
        /// <summary>
        /// Depth of cut on building object
        /// </summary>
        CutDepth = 5,
        
        /// <summary>
        /// Depth of cut on building object
        /// </summary>
        CutDepth1 = 6,
        
        /// <summary>
        /// Depth of cut on building object
        /// </summary>
        CutDepth2 = 7,
        
        /// <summary>
        /// Left position of cut on building object
        /// </summary>
        CutPosition = 8,
        
        /// <summary>
        /// Width of cut on building object
        /// </summary>
        CutWidth = 9,
        
        /// <summary>
        /// T_Depth
        /// </summary>
        T_Depth = 10,
        
        /// <summary>
        /// T_Width
        /// </summary>
        T_Width = 11,
        
        /// <summary>
        /// T_Position
        /// </summary>
        T_Position = 12,
        
        /// <summary>
        /// Building object Upper part right width
        /// </summary>
        Right_Width = 13,
        
        /// <summary>
        /// Building object Upper part left width
        /// </summary>
        Left_Width = 14,
        
        /// <summary>
        /// Intendation between Upper and Lower part on left side
        /// </summary>
        Delta_Left = 15,
        
        /// <summary>
        /// Intendation between Upper and Lower part on right side
        /// </summary>
        Delta_Right = 16,
        
        /// <summary>
        /// EveHeight
        /// </summary>
        EveHeight = 17,
        
        /// <summary>
        /// EveHeight_Left
        /// </summary>
        EveHeight_Left = 18,
        
        /// <summary>
        /// EveHeight_Right
        /// </summary>
        EveHeight_Right = 19,
        
        /// <summary>
        /// Ridge Height, refers to the height of the top part (RidgeHeight = Height - EveHeight)
        /// </summary>
        RidgeHeight = 20,
        
        /// <summary>
        /// Alpha
        /// </summary>
        Alpha = 21,
        
        /// <summary>
        /// Depth1
        /// </summary>
        Depth1 = 22,
        
        /// <summary>
        /// D1
        /// </summary>
        D1 = 23,
        
        /// <summary>
        /// D2
        /// </summary>
        D2 = 24,
        
        /// <summary>
        /// D3
        /// </summary>
        D3 = 25,
        
        /// <summary>
        /// D4
        /// </summary>
        D4 = 26,
        
        /// <summary>
        /// D5
        /// </summary>
        D5 = 27,
        
        /// <summary>
        /// D6
        /// </summary>
        D6 = 28,
        
        /// <summary>
        /// D7
        /// </summary>
        D7 = 29,
        
        /// <summary>
        /// Depth2
        /// </summary>
        Depth2 = 30,
        
        /// <summary>
        /// SegmentsNo
        /// </summary>
        SegmentsNo = 31,
        
        /// <summary>
        /// Partition
        /// </summary>
        Partition = 32,
        
        /// <summary>
        /// Total height
        /// </summary>
        TotalHeight = 33,
        
        /// <summary>
        ///  Number of Steps
        /// </summary>
        NumberOfSteps = 34,
        
        /// <summary>
        ///  Rail Position
        /// </summary>
        RailPosition = 35,
        
        /// <summary>
        /// None parameter
        /// </summary>
        None = 36,

        /// <summary>
        /// SegmentsNo, under the names the framework editor's block panels use (002).
        /// </summary>
        Segments = SegmentsNo,
        iSegments = SegmentsNo,
        
        /// <summary>
        /// Angle of rotation of a balustrading connection
        /// </summary>
        AngleOfRotation = 37,
        
        /// <summary>
        /// Second angle of rotation of a balustrading connection
        /// </summary>
        AngleOfRotation2 = 38,
        
        /// <summary>
        /// The names the 3-D framework's blocks (Framework3D.Geometry.Blocks) give the parameters
        /// above, in their dimensions and their shapes.
        /// </summary>
        WIDTH = Width, OP_WIDTH = Width, PB001_W = Width, PB011_W = Width, Zone23 = Width,
        DEPTH = Depth, OP_DEPTH = Depth, PB001_D = Depth, PB011_D = Depth, Zone24 = Depth,
        OP_WIDTH_LEFT = Left_Width, OP_WIDTH_RIGHT = Right_Width, Zone6 = Right_Width,
        TWidth = T_Width, TDepth = T_Depth, TPosition = T_Position,
        EAVE_HEIGHT = EveHeight, OP_EVE_HEIGHT = EveHeight, PB001_EveHeight = EveHeight, PB011_EveHeight = EveHeight,
        Parameter4 = EveHeight, EffectiveEaveHeightOfShape = EveHeight, Zone19 = EveHeight_Left, Zone20 = EveHeight_Right,
        RIDGE_HEIGHT = RidgeHeight, OP_RIDGE_HEIGHT = RidgeHeight, PB001_RidgeHeight = RidgeHeight, PB011_RidgeHeight = RidgeHeight,
        Parameter7 = RidgeHeight, EffectiveRidgeHeightOfShape = RidgeHeight, Zone21 = RidgeHeight,

        /// <summary>
        /// Horizontal overhang of the soffit (the asymmetric blocks refresh their parameters
        /// before it is set)
        /// </summary>
        SofHorOverhang = 39,
        General_Ground_Adaption = SofHorOverhang,

        // The names the RenviRen block tool bar uses.
        ALPHA = Alpha,
        NMBR_OF_SEGMENTS = SegmentsNo,
    }
    
    /// <summary>
    /// ENUM STRING PARTITION
    /// </summary>
    public enum ObjectPartition {
        
        /// <summary>
        /// Full
        /// </summary>
        Full = 0,
        
        /// <summary>
        /// Half
        /// </summary>
        Half = 1,
        
        /// <summary>
        /// Quarter
        /// </summary>
        Quarter = 2,
    }
    
    /// <summary>
    /// Enum, which representes type of Parametric Object
    /// </summary>
    public enum ParametricObjectType {
        
        /// <summary>
        /// PB001
        /// </summary>
        PB001 = 1,
        
        /// <summary>
        /// PB002
        /// </summary>
        PB002 = 2,
        
        /// <summary>
        /// PB003
        /// </summary>
        PB003 = 3,
        
        /// <summary>
        /// PB004
        /// </summary>
        PB004 = 4,
        
        /// <summary>
        /// PB005
        /// </summary>
        PB005 = 5,
        
        /// <summary>
        /// PB006
        /// </summary>
        PB006 = 6,
        
        /// <summary>
        /// PB007
        /// </summary>
        PB007 = 7,
        
        /// <summary>
        /// PB008
        /// </summary>
        PB008 = 8,
        
        /// <summary>
        /// PB009
        /// </summary>
        PB009 = 9,
        
        /// <summary>
        /// PB010
        /// </summary>
        PB010 = 10,
        
        /// <summary>
        /// PB011
        /// </summary>
        PB011 = 11,
        
        /// <summary>
        /// PB012
        /// </summary>
        PB012 = 12,
        
        /// <summary>
        /// PB013
        /// </summary>
        PB013 = 13,
        
        /// <summary>
        /// PB014
        /// </summary>
        PB014 = 14,
        
        /// <summary>
        /// PB015
        /// </summary>
        PB015 = 15,
        
        /// <summary>
        /// PB016
        /// </summary>
        PB016 = 16,
        
        /// <summary>
        /// PB017
        /// </summary>
        PB017 = 17,
        
        /// <summary>
        /// PB018
        /// </summary>
        PB018 = 18,
        
        /// <summary>
        /// PB019
        /// </summary>
        PB019 = 19,
        
        /// <summary>
        /// PB020
        /// </summary>
        PB020 = 20,
        
        /// <summary>
        /// PB021
        /// </summary>
        PB021 = 21,
        
        /// <summary>
        /// PB022
        /// </summary>
        PB022 = 22,
        
        /// <summary>
        /// PB023
        /// </summary>
        PB023 = 23,
        
        /// <summary>
        /// PB024
        /// </summary>
        PB024 = 24,
        
        /// <summary>
        /// BlockTypeCount
        /// </summary>
        BlockTypeCount = 25,
        
        /// <summary>
        /// Cube
        /// </summary>
        Cube = 26,
        
        /// <summary>
        /// Prism
        /// </summary>
        Prism = 27,
        
        /// <summary>
        /// Pyramid
        /// </summary>
        Pyramid = 28,
        
        /// <summary>
        /// Cylindrical
        /// </summary>
        Cylindrical = 29,
        
        /// <summary>
        /// Test Type for proof-of concept, read only
        /// </summary>
        TestBlock = 30,
        
        /// <summary>
        /// Block straight.
        /// </summary>
        BlockStraight = 31,
        
        /// <summary>
        /// Block up.
        /// </summary>
        BlockUp = 32,
        
        /// <summary>
        /// Block down.
        /// </summary>
        BlockDown = 33,
        
        /// <summary>
        /// Block L.
        /// </summary>
        BlockL = 34,
        
        /// <summary>
        /// Pergola.
        /// </summary>
        Pergola = 35,

        /// <summary>
        /// Ridge block (the block placement tool keeps one roof-like block per group).
        /// </summary>
        RIDGE_BLOCK = 36,

        /// <summary>
        /// Infill blocks (rectangle, triangle, parallelogram), which the framework editor (002)
        /// keeps from connecting to one another.
        /// </summary>
        InfillRectangle = 37,
        InfillTriangle = 38,
        InfillParallelogram = 39,
    }
}
