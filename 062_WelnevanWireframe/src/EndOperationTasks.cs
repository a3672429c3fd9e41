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
            | UpdateQueryExecutor
    }
}
