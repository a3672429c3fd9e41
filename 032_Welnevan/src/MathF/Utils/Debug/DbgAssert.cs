/*
 * Collects assertion helpers that throw AssertationFailedException, or an exception the caller
 * supplies, when a condition fails. Every public method except Invertable is marked Conditional.
 * Calls to them, including the evaluation of their arguments, disappear from builds that lack the
 * named symbol: DEBUG for most, STRICT_ASSERTATIONS for IndicesUnique. Invertable runs in every
 * build. The mesh checks read a flat index array as consecutive triangles of three indices.
 */
using System.Collections.Generic;
using Welnevan.MathF.Utils.Collections;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Utils.Debug
{
  public class DbgAssert
  {
    [System.Diagnostics.Conditional("DEBUG")]
    public static void True(bool expression, string message = null)
    {
      if(!expression) {
        // Stops an attached debugger at the failing check before throwing; only the True and False
        // overloads that take a single bool do this.
        System.Diagnostics.Debugger.Break();
        throw new AssertationFailedException(message ?? "expression must be true!");
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void True(bool expression, System.Func<System.Exception> exFunc)
    {
      if(!expression) {
        System.Diagnostics.Debugger.Break();
        // The exception is built only when the check fails.
        throw exFunc();
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void True(params bool[] expressions)
    {
      // Throws one generic message without saying which of the expressions failed.
      if(!expressions.All(b => b))
        throw new AssertationFailedException("expression must be true!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void False(bool expression, string message = null)
    {
      if(expression) {
        System.Diagnostics.Debugger.Break();
        throw new AssertationFailedException(message ?? "expression must be false!");
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void False(bool expression, System.Func<System.Exception> exFunc)
    {
      if(expression) {
        System.Diagnostics.Debugger.Break();
        throw exFunc();
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void Implicates(bool p, bool q, string message = null)
    {
      // Fails only when p holds and q does not; a false p always passes.
      if(p && !q)
        throw new AssertationFailedException(message ?? "Implication (!p || q) must be true!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void NotNull(object obj, string objName = "object")
    {
      if(obj == null)
        throw new System.NullReferenceException(objName + " can not be null!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void IsNull(object obj, string objName = "object")
    {
      if(obj != null)
        throw new AssertationFailedException(objName + " must be null!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void NotNull(params object[] entities)
    {
      if(entities.Any(o => o == null))
        throw new AssertationFailedException("Object can't be null!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void IsNull(params object[] entities)
    {
      if(entities.Any(o => o != null))
        throw new AssertationFailedException("Object must be null!");
    }

    public static void Invertable(Matrix4F matrix, string message = null)
    {
      // Carries no Conditional attribute, so this check also runs in release builds.
      if(!matrix.IsInvertable)
        throw new AssertationFailedException(message ?? "Must be invertable!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void ForAll<T>(IEnumerable<T> entities, System.Func<T, bool> predicate, string message = null)
    {
      // All stops at the first element for which the predicate is false.
      if(!entities.All(predicate))
        throw new AssertationFailedException(message ?? "Predicate must be true for all value!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void AllInRange(IEnumerable<int> values, int min, int max, string message = null)
    {
      foreach(int value in values)
        if(value < min || max <= value)
          throw new AssertationFailedException(message ?? string.Format("value not in range [{0},{1}[", min, max));
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void AllInRange(int[] values, int min, int max, string message = null)
    {
      for(int i = 0; i < values.Length; i++) {
        int value = values[i];
        if(value < min || max <= value)
          throw new AssertationFailedException(message ?? string.Format("value not in range [{0},{1}[", min, max));
      }
    }

    ///<summary> Assert that a given collection is not empty </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    public static void NotEmpty<T>(ICollection<T> collection, string message = null)
    {
      if(collection.Count == 0)
        throw new AssertationFailedException(message ?? "Collection must not be empty!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void NotContains<T>(ICollection<T> collection, T obj, string msg = null)
    {
      // The default message names the runtime type of the collection.
      if(collection.Contains(obj))
        throw new AssertationFailedException(msg ?? "Object already is already present in " + collection.GetType().Name + "!");
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void Contains<T>(ICollection<T> collection, T obj, string msg = null)
    {
      if(!collection.Contains(obj))
        throw new AssertationFailedException(msg ?? "Object not found in " + collection.GetType().Name + "!");
    }

    [System.Diagnostics.Conditional("STRICT_ASSERTATIONS")]
    public static void IndicesUnique(int[] indices, string message = null, params int[] exceptions)
    {
      var dict = new Dictionary<int, int>(indices.Length);
      for(int i = 0; i < indices.Length; ++i) {
        bool exceptionFound = false;
        // Values listed in exceptions may repeat freely: indices {-1, 4, -1} with exception -1
        // pass, while {4, 7, 4} fails on the second 4.
        foreach(int index in exceptions) {
          if(indices[i] == index) {
            exceptionFound = true;
            break;
          }
        }
        if(exceptionFound)
          continue;
        // The stored position is never read; only the presence of the key matters.
        if(!dict.ContainsKey(indices[i]))
          dict[indices[i]] = i;
        else
          throw new AssertationFailedException(message ?? "indices must be unique!");
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void TrianglesUnique(int[] indices, string message = null)
    {
      var dict = new Dictionary<Int32Triplet, int>(indices.Length / 3);
      // Assumes the index count is a multiple of three; each group of three forms one triangle
      // key.
      for(int i = 0; i < indices.Length; i += 3) {
        var triangle = new Int32Triplet(indices[i], indices[i + 1], indices[i + 2]);
        if(!dict.ContainsKey(triangle))
          dict[triangle] = i;
        else
          throw new AssertationFailedException(message ?? "triangles must be unique!");
      }
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void ManifoldTopology(int[] indices, string message = null)
    {
      // maps each directed edge to its number of occurrences
      var edgeOccurences = new Dictionary<Int32Pair, int>(indices.Length);

      // Each triangle contributes its edges in winding order. With consistent winding, two
      // neighbors share an edge once in each direction. For example, (0,1,2) and (2,1,3) give 1→2
      // and 2→1 and pass, whereas (0,1,2) and (1,2,3) both give 1→2 and fail.
      for(int i = 0; i < indices.Length; i += 3) {
        var e0 = new Int32Pair(indices[i], indices[i + 1]);
        var e1 = new Int32Pair(indices[i + 1], indices[i + 2]);
        var e2 = new Int32Pair(indices[i + 2], indices[i]);

        CheckEdge(e0, edgeOccurences, message);
        CheckEdge(e1, edgeOccurences, message);
        CheckEdge(e2, edgeOccurences, message);
      }
    }

    private static void CheckEdge(Int32Pair edge, Dictionary<Int32Pair, int> edgeOccurences, string exceptionMessage)
    {
      int count;
      // Int32Pair compares in order, so (1,2) and (2,1) are separate keys even though they share a
      // hash.
      if(!edgeOccurences.TryGetValue(edge, out count)) {
        // edge not in buffer
        edgeOccurences[edge] = 1;
      } else {
        // mesh is nonmanifold if a directed edge was found twice (or more)
        throw new AssertationFailedException(exceptionMessage ?? "nonmanifold topology!");
      }
    }
  }
}
