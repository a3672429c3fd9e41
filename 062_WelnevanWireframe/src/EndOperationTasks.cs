using System;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Flags determining the tasks performend at the end of a VWEndOperation operation
    /// </summary>
    [Flags]
    public enum EndOperationTasks
    {
        /// <summary>
        /// Values are distinct bits so tasks combine with bitwise OR.
        /// </summary>
        None = 0,
        /// <summary>
        /// Merges the edges that lay in the same line
        /// </summary>
        MergeEdgesInCommonLine = 1,
        /// <summary>
        /// Checks for new intersections between the edges and draw them if they are found
        /// </summary>
        DetectEdgeIntersections = 2,
        /// <summary>
        /// Re-calculates the faces of the wireframe
        /// </summary>
        DetectFaces = 4,
        /// <summary>
        /// Re-calculates the covering planes of the created faces
        /// </summary>
        UpdateCoveringPlanes = 8,
        /// <summary>
        /// Face detection also applied on unchanged edges
        /// </summary>
        DetectFacesAlsoOnUnchangedEdges = 16,

        /// <summary>
        /// IWireframeQueryExecutor::Update()
        /// </summary>
        UpdateQueryExecutor = 32,

        /// <summary>
        /// Every task bit; the value is 63.
        /// </summary>
        All = MergeEdgesInCommonLine
              | DetectEdgeIntersections
              | DetectFaces
              | UpdateCoveringPlanes
              | DetectFacesAlsoOnUnchangedEdges
              | UpdateQueryExecutor,

        /// <summary>
        /// Edge intersections alone, with no face work or executor update.
        /// </summary>
        OnlyEdges = DetectEdgeIntersections,
        /// <summary>
        /// Everything except the two face detection bits.
        /// </summary>
        AllButFaceDetection = MergeEdgesInCommonLine
                              | DetectEdgeIntersections
                              | UpdateCoveringPlanes
                              | UpdateQueryExecutor,
        /// <summary>
        /// Only covering planes and executor refresh, for a wireframe whose topology already holds.
        /// </summary>
        ForTopologicallyCorrectWireframe =
            UpdateCoveringPlanes
            | UpdateQueryExecutor,

        /// <summary>
        /// Names the callers give the default set and the face detection task.
        /// </summary>
        DEFAULT = All,
        GenerateFaces = DetectFaces,
        FindFaces = DetectFaces,

        /// <summary>
        /// Work the callers name that this model does not do when an operation ends (drawing, saving,
        /// notifying, counting, work done by the caller itself): no task bit.
        /// </summary>
        AdjacencyGraph = 0, AppearanceChanged = 0, BoundsChanged = 0, BuildTopology = 0,
        CalculateFaceNormals = 0, CalculateSlabFaceAreas = 0, CalculateSlabFaceGroupMemberships = 0,
        CalculateSlabFaceIndices = 0, CalculateSlabFaceLocations = 0, CalculateSlabFaceNormals = 0,
        CloseFaces = 0, Commit = 0, CookEdgeToFacesConnection = 0, CountEdges = 0, CountFaces = 0,
        CreateBody = 0, CreateConnectionFaces = 0, CreateConnections = 0, CreateEdgeConnectionLines = 0,
        CreateFaces = 0, CreateInfills = 0, DeleteOrphanVertices = 0, Dirty = 0, DoNotBroadCast = 0, Draw = 0,
        DrawContours = 0, GenerateConnections = 0, GenerateDimensions = 0, Generate_Covering_West_Faces = 0,
        Invalidate = 0, JoinLines = 0, ModelChanged = 0, NameChanged = 0, Occlusion = 0, Optimize = 0,
        OptimizeEdges = 0, PerformPostOperationCleanup = 0, PropertyChanged = 0, RebuildGroupBoundingVol = 0,
        RebuildGroupNormals = 0, RebuildGroupTopologyInfo = 0, RebuildModiUnion = 0, RecomputeValues = 0,
        Redraw = 0, Refresh = 0, RefreshSelectionList = 0, Regenerate_CoveringPlanes_From_Covering_Faces = 0,
        RemoveUnnecessaryVerts = 0, ReportExceptions = 0, ResetOriginalPositions = 0,
        RunBoundaryOperationAndEvaluateDivision = 0, RunTriangulation = 0, Save = 0, SetCentroidsOnFaces = 0,
        SetMaxDimension = 0, SetMinMax = 0, SetNormalsOnFaces = 0, Shade = 0, Unite = 0,
        UpdateBoundingVolumes = 0, UpdateColors = 0, UpdateFaces = 0, UpdateGeometry = 0,
        UpdateUVCoordinates = 0, UpdateVertexPositions = 0, Update_CoveringFaces = 0, VertexFuzz = 0
    }
}
