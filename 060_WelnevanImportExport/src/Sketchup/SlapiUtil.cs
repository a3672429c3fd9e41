using System;
using System.Linq;

using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

using static Welnevan.ImportExport.Sketchup.Slapi;

namespace Welnevan.ImportExport.Sketchup
{
  /// <summary>
  /// A utility class for the SketchupAPI and Sketchup datastructures.
  /// </summary>
  internal static class SlapiUtil
  {
    #region Errorhandling
    /// <summary>
    /// Executes an SketchupAPI action and throws an SketchupApiException in case of error
    /// </summary>
    /// <param name="functionName">The displayed name of the action.</param>
    /// <param name="action">The action to execute.</param>
    /// <param name="infoOnError">The info to attach to an eventually occuring exception.</param>
    internal static void WatchedExec(string functionName, Func<SUResult> action, object infoOnError = null)
    {
      // Anything other than SU_ERROR_NONE counts as failure, including results that might only be
      // warnings.
      var r = action();
      if (r != SUResult.SU_ERROR_NONE)
        throw new SketchupApiException(functionName, r, infoOnError);
    }

    /// <summary>
    /// Checks the given result for an error and throws an SketchupApiException in case of error
    /// </summary>
    /// <param name="functionName">The name of the API-function that has been executed.</param>
    /// <param name="result">The result to check.</param>
    internal static void Check(string functionName, SUResult result)
    {
      if (result != SUResult.SU_ERROR_NONE)
        throw new SketchupApiException(functionName, result);
    }
    #endregion

    #region Loop strukt generation
    /// <summary>
    /// Creates a loop ensambled by a subset of the given emloyed halfedges.
    /// </summary>
    /// <param name="allHalfedges">The references to all emploged halfedges.</param>
    /// <param name="loopContour">The indices of the halfedges forming the loop in their order.</param>
    /// <returns>The newly created loop.</returns>
    internal static Ref CreateLoopInput(int[] allHalfedges, params int[] loopContour)
    {
      // Each contour entry is an index into allHalfedges; an index outside that array throws
      // IndexOutOfRangeException before any loop is created.
      return CreateLoopInput(loopContour.Select(i => allHalfedges[i]).ToArray());
    }
    /// <summary>
    /// Creates a loop strukt using the given halfedges.
    /// </summary>
    /// <param name="halfedges">The references to the employed halfedges in their order.</param>
    /// <returns>The newly created loop.</returns>
    internal static Ref CreateLoopInput(params int[] halfedges)
    {
      Ref loop;
      // The loop is checked before vertices are added, so a failed create never reaches
      // SULoopInputAddVertexIndex.
      var r = SULoopInputCreate(out loop);
      Check("SULoopInputCreate", r);

      // Order matters: indices are appended in the given order and define the loop's winding. An
      // empty array yields a loop with no vertices.
      foreach (var edge in halfedges)
        SULoopInputAddVertexIndex(loop, new UIntPtr(unchecked((ulong)edge)));

      return loop;
    }
    #endregion

    #region Face syntax sugar
    /// <summary>
    /// Creates a polygon using the given halfedges as the outer loop.
    /// </summary>
    /// <param name="allVertices">The referenced vertices.</param>
    /// <param name="outerLoopHalfedges">The halfedges forming the outer loop in their order.</param>
    /// <returns>The newly created face.</returns>
    internal static Ref CreateFace(Vect3[] allVertices, params int[] outerLoopHalfedges)
    {
      var outer = CreateLoopInput(outerLoopHalfedges);
      // The loop holds indices into allVertices, so every index must be below allVertices.Length.
      return CreateFaceImpl(ref outer, allVertices);
    }

    /// <summary>
    /// Creates a polygon using the given halfedges as the outer loop.
    /// </summary>
    /// <param name="allVertices">The referenced vertices as float.</param>
    /// <param name="outerLoopHalfedges">The halfedges forming the outer loop in their order.</param>
    /// <returns>The newly created face.</returns>
    internal static Ref CreateFace(Vect3F[] allVertices, params int[] outerLoopHalfedges)
    {
      var outer = CreateLoopInput(outerLoopHalfedges);
      // The float vertices are converted to Vect3 first because face creation takes only that
      // type.
      return CreateFaceImpl(ref outer, Vect3F.ToVect3Array(allVertices));
    }

    private static Ref CreateFaceImpl(ref Ref loop, Vect3[] loopVertiecs)
    {
      Ref face;
      // The loop is passed by ref because the native call may take ownership of it or change it.
      var r = SUFaceCreate(out face, loopVertiecs, ref loop);
      Check("SUFaceCreate", r);
      return face;
    }
    #endregion
  }
}
