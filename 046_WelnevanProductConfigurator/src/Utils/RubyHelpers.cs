/*
 * Converts values coming from Ruby scripts (arrays, or parameter references that wrap arrays) into
 * geometry types, and converts geometry back into Ruby arrays or Ruby source text. Vector, matrix
 * and vertex parsing first unwraps the input with TryGetRubyArray. Loops, paths and profiles are
 * then built from the output of the five-argument ParseVertexArray. That method reads each element
 * as [x, y, z?, smooth?] and reports whether every vertex lies on z = 0. The active product
 * library is looked up from the execution context first and the product tree update context
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting;
using System.Text;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;

namespace Welnevan.ProductConfigurator.Utils
{
  public static class RubyHelpers
  {
    /// <summary>
    /// Prefers the execution context's interpreter, then the tree update context's. Returns null
    /// when neither context has an interpreter.
    /// </summary>
    internal static ProductLibrary TryGetCurrentLibrary()
    {
      if (ExecutionContext.Current != null)
      {
        return (ProductLibrary)ExecutionContext.Current.ScriptInterpreter.Library;
      }
      if (ProductTreeUpdateContext.CurrentScriptInterpreter != null)
      {
				return (ProductLibrary)ProductTreeUpdateContext.CurrentScriptInterpreter.Library;
      }
      return null;
    }

		internal static SmoothingTechnique GetDefaultSmoothing(this ProductLibrary library)
		{
	    return library.Settings.DefaultProductSettings.VisualModelSettings.DefaultSmoothing;
		}

		internal static SmoothingTechnique GetDefaultSmoothing(this ScriptInterpreter interpreter)
		{
			return GetDefaultSmoothing((ProductLibrary)interpreter.Library);
		}

    public static ProfileShape RubyArrayToProfile(this RubyArray array, SmoothingTechnique defaultSmoothing)
    {
      // Detects the nested form [contour, hole, ...]: when the first element's first element is
      // itself an array, the input holds loops; when it is a number, the input is one flat vertex
      // list such as [[0,0],[1,0],[1,1]].
      if (((RubyArray)array[0])[0] is RubyArray)
      {
        var cArray = (RubyArray)array[0];
        // Holes are all elements that do not compare Equal to the first element, which is the
        // contour.
        var holesArray = array.Where(e => !e.Equals(array.First())).Select(e => RubyArrayToPolygon((RubyArray)e, defaultSmoothing));

        return new ProfileShape(RubyArrayToPolygon(cArray, defaultSmoothing), holesArray.ToArray());
      }
      return new ProfileShape(RubyArrayToPolygon(array, defaultSmoothing), new Loop[0]);
    }

    /// <summary>
    /// Contour and holes arrive separately here, so no nesting detection is done; every hole
    /// element must be a vertex array.
    /// </summary>
    public static ProfileShape RubyArrayToProfile(this RubyArray contourArray, RubyArray holesArray, SmoothingTechnique defaultSmoothing)
    {
      var contour = RubyArrayToPolygon(contourArray, defaultSmoothing);
      var holes = holesArray.Select(h => RubyArrayToPolygon((RubyArray)h, defaultSmoothing)).ToArray();

      return new ProfileShape(contour, holes);
    }

    /// <summary>
    /// The on-plane flag is ignored: the full 3D vertices go to Loop.FromSpatialVertices together
    /// with either the parsed mask or the default smoothing.
    /// </summary>
    public static Loop RubyArrayToPolygon(RubyArray array, SmoothingTechnique defaultSmoothing)
    {
      Vect3[] vertices;
      SmoothingTechnique smoothing;
      bool onXyPlane;

      ParseVertexArray(array, out vertices, out smoothing, out onXyPlane, defaultSmoothing);

      return Loop.FromSpatialVertices(vertices, smoothing);
    }

		public static Path RubyArrayToPath(this RubyArray array, SmoothingTechnique defaultSmoothing)
		{
			Vect3[] vertices;
			SmoothingTechnique smoothing;
			bool onXyPlane;

			ParseVertexArray(array, out vertices, out smoothing, out onXyPlane, defaultSmoothing);
			// Unlike the loop conversion, the vertices keep their z values and form a Path.
			return new Path(vertices, smoothing);
		}

    public static Vect3 ParseVect3(object x, object y, object z)
    {
      return new Vect3(x.ToDouble(), y.ToDouble(), z.ToDouble());
    }

    public static Vect4 ParseVect4(object x, object y, object z, object w)
    {
      // A null w gives 0, which lets the array overload accept three-element input.
      return new Vect4(x.ToDouble(), y.ToDouble(), z.ToDouble(), (w != null ? w.ToDouble() : 0));
    }

    public static Vect2 ParseVect2(object x, object y)
    {
      return new Vect2(x.ToDouble(), y.ToDouble());
    }

    public static Vect3 ParseVect3(object rubyArrayOrParamRef)
    {
      var rArr = TryGetRubyArray(rubyArrayOrParamRef);

      return ParseVect3(rArr[0], rArr[1], rArr.Count > 2 ? rArr[2] : null);
    }


    public static Vect4 ParseVect4(object rubyArrayOrParamRef)
    {
      var rArr = TryGetRubyArray(rubyArrayOrParamRef);

      // Elements 0 to 2 are required; a fourth element becomes w, otherwise w is 0.
      return ParseVect4(rArr[0], rArr[1], rArr[2], rArr.Count > 3 ? rArr[3] : null);
    }

    public static Vect2 ParseVect2(object rubyArrayOrParamRef)
    {
      var rArr = TryGetRubyArray(rubyArrayOrParamRef);

      return new Vect2(rArr[0].ToDouble(), rArr[1].ToDouble());
    }

    public static Matrix4x4 ParseMatrix4x4(object rubyArrayOrParamRef)
    {
      var rArr = TryGetRubyArray(rubyArrayOrParamRef);
      
      // Reads exactly 16 elements in array order into the Matrix4x4 constructor, so the element
      // layout follows that constructor's argument order.
      return new Matrix4x4(rArr[0].ToDouble(), rArr[1].ToDouble(), rArr[2].ToDouble(), rArr[3].ToDouble(),
                           rArr[4].ToDouble(), rArr[5].ToDouble(), rArr[6].ToDouble(), rArr[7].ToDouble(),
                           rArr[8].ToDouble(), rArr[9].ToDouble(), rArr[10].ToDouble(), rArr[11].ToDouble(),
                           rArr[12].ToDouble(), rArr[13].ToDouble(), rArr[14].ToDouble(), rArr[15].ToDouble());
    }

    /// <summary>
    /// Returns false only when the input is neither a RubyArray nor an array parameter reference. A
    /// missing z becomes 0.
    /// </summary>
    public static bool TryParseVect3(object rubyArrayOrParamRef, out Vect3 result)
    {
      var arr = TryGetRubyArray(rubyArrayOrParamRef);
      if (arr != null)
      {
        result = ParseVect3(arr[0], arr[1], arr.Count > 2 ? arr[2] : 0);
        return true;
      }
      result = new Vect3();
      return false;
    }

    public static bool TryParseVect2(object rubyArrayOrParamRef, out Vect2 result)
    {
      var arr = TryGetRubyArray(rubyArrayOrParamRef);
      if (arr != null)
      {
        result = ParseVect2(arr[0], arr[1]);
        return true;
      }
      result = new Vect2();
      return false;
    }

    /// <summary>
    /// A RubyArray is returned as is; a ScriptParameterReferenceArray yields its wrapped script
    /// object; anything else yields null, which the Try methods use to signal failure.
    /// </summary>
    public static RubyArray TryGetRubyArray(object rubyArrayOrParamRef)
    {
      var arr = rubyArrayOrParamRef as RubyArray;
      if (arr == null)
      {
        var pr = rubyArrayOrParamRef as ScriptParameterReferenceArray;
        if (pr == null)
          return null;
        arr = (RubyArray)pr.__ScriptObject;
      }
      return arr;
    }


    public static Vect3[] TryParseVertexArray(object rubyArrayOrParamRef)
    {
      var rubyArr = TryGetRubyArray(rubyArrayOrParamRef);
      // A null result lets callers such as ExtractVertexArrayFromRubyArrayOrPath fall back to
      // other interpretations.
      if (rubyArr == null) return null;

      return ParseVertexArray(rubyArr);
    }

    /// <summary>
    /// Interprets the object as a ruby array or plane (path) and retrieves the vertices
		/// </summary>
		public static Vect3[] ExtractVertexArrayFromRubyArrayOrPath(object rubyArrayOrPath, IObjectContext objectProvider)
		{
			var vertices = TryParseVertexArray(rubyArrayOrPath);
			if (vertices == null)
			{
				// Fallback for non-array input: the object is converted to a framework path with
				// the current interpreter, then evaluated against objectProvider. This needs an
				// active execution context.
				vertices = ShapeExtensions.EvaluatePath((IPath)CommonTypes.PathType.Instance.ConvertToFrameworkObject(rubyArrayOrPath, ExecutionContext.Current.ScriptInterpreter), objectProvider).PathVertices;
			}
			return vertices;
		}

    public static Vect3[] ParseVertexArray(RubyArray array)
    {
      Vect3[] vertices;
      SmoothingTechnique smoothing;
      bool onXyPlane;

      // No default smoothing is supplied and the smoothing output is discarded; only the
      // coordinates matter to callers.
      ParseVertexArray(array, out vertices, out smoothing, out onXyPlane, null);

      return vertices;
    }

		

    /// <summary>
    /// Returns a flat profile only when the contour and every hole lie on z = 0. Otherwise it
    /// returns null and sets fallbackPath to the contour as an open path, and the holes are not
    /// used. Example: a contour with one vertex at z = 5 gives null and a three-dimensional
    /// fallback path.
    /// </summary>
    public static ProfileShape TryCreateProfileFromRubyArrays(RubyArray contourArray, RubyArray holesArray, out Path fallbackPath, SmoothingTechnique defaultSmoothing)
    {
      Vect3[] contour;
      Vect3[][] holes = new Vect3[holesArray.Count][];

      SmoothingTechnique contourSmooth;
      SmoothingTechnique[] holesSmooth = new SmoothingTechnique[holesArray.Count];

      bool onPlane;

      ParseVertexArray(contourArray, out contour, out contourSmooth, out onPlane, defaultSmoothing);
      for (int i = 0; i < holesArray.Count; i++)
      {
        bool hOnPlane;
        ParseVertexArray((RubyArray)holesArray[i], out holes[i], out holesSmooth[i], out hOnPlane, defaultSmoothing);
        // The flag is AND-accumulated, so a single hole off the plane rejects the whole profile.
        onPlane &= hOnPlane;
      }

      if(onPlane)
      {
        // Dropping z loses nothing here, because every z was checked to be 0.
        var profileContour = new Loop(GetXyComponents(contour), contourSmooth);
        var profileHoles = new Loop[holes.Length];
        for (int i = 0; i < holes.Length; i++)
        {
          profileHoles[i] = new Loop(GetXyComponents(holes[i]), holesSmooth[i]);
        }
        fallbackPath = null;
        return new ProfileShape(profileContour, profileHoles);
      }

      fallbackPath = new Path(contour, contourSmooth);
      return null;
    }

    private static Vect2[] GetXyComponents(Vect3[] varr)
    {
      var xyArr = new Vect2[varr.Length];
      for (int i = 0; i < varr.Length; i++)
      {
        xyArr[i] = varr[i].XY;
      }
      return xyArr;
    }


    /// <summary>
    /// Each element must be a RubyArray holding at least x and y. Example:
    /// [[0,0],[1,0,0,true],[1,1]] gives vertices (0,0,0), (1,0,0) and (1,1,0), the mask
    /// [false,true,false], an on-plane flag of true, and SmoothByMask smoothing.
    /// </summary>
    public static void ParseVertexArray(RubyArray array, out Vect3[] vertices, out SmoothingTechnique smoothing, out bool verticesOnXYPlane, SmoothingTechnique defaultSmoothing)
    {
      // parse coordinates and smooth data
      bool maskProvided = false;
      var smoothMask = new List<bool>(array.Count);

      smoothing = defaultSmoothing;
      vertices = new Vect3[array.Count];

      verticesOnXYPlane = true;
      for (int i = 0; i < array.Count; i++)
      {
        var item = (RubyArray)array[i];

        var x = item[0].ToDouble();
        var y = item[1].ToDouble();
        var v = new Vect3(x, y, 0);
        if (item.Count > 2)
        {
          v.z = item[2].ToDouble();

          // Only a nonzero z clears the flag; an explicit z of 0 still counts as on the plane.
          if(v.z != 0)
          {
            verticesOnXYPlane = false;
          }
        }

        vertices[i] = v;

        // Vertices without a flag still add false, so the mask length always equals the vertex
        // count and indices line up.
        bool smooth = false;
        if (item.Count > 3)
        {
          smooth = item[3].ToBoolean();
          if (!maskProvided)
          {
            maskProvided = true;
          }
        }
        smoothMask.Add(smooth);
      }

      // if mask was provided by user use custom mask - otherwise keep the default smoothing
      if (maskProvided)
      {
        // When no element has a fourth entry, smoothing stays at defaultSmoothing, which is null
        // when called from the one-argument ParseVertexArray.
        smoothing = new SmoothByMask(smoothMask.ToArray());
      }
    }

    /// <summary>
    /// Produces "[[x,y,0,s],...]" with z always written as 0 and smoothing as 1 or 0. Example:
    /// vertices (0,0) smooth and (2,1) not smooth give "[[0,0,0,1],[2,1,0,0]]".
    /// </summary>
    public static string PolygonToRubyString(Loop polygon)
    {
      var sb = new StringBuilder();
      sb.Append('[');
      for (int i = 0; i < polygon.Vertices.Length; i++)
      {
        var v = polygon.Vertices[i];
        var s = polygon.SmoothMask[i];

        sb.AppendFormat("[{0},{1},{2},{3}]", v.x, v.y, 0, s ? 1 : 0);
        if (i < polygon.Vertices.Length - 1)
        {
          sb.Append(',');
        }
      }
      sb.Append(']');
      return sb.ToString();
    }

    public static string ProfileToRubyString(ProfileShape profile)
    {
      var sb = new StringBuilder();
      // With holes, the contour and the holes are written as comma separated elements of one
      // outer array; without holes the contour is written alone.
      bool withHoles = profile.Holes.Length > 0;
      if (withHoles)
      {
        sb.Append('[');
      }
      // Example with one hole: "[" + contour + "," + hole + "]", which matches the nested form
      // that RubyArrayToProfile detects.
      sb.Append(PolygonToRubyString(profile.Contour));
      for (int i = 0; i < profile.Holes.Length; i++)
      {
        sb.Append(',');
        sb.Append(PolygonToRubyString(profile.Holes[i]));
      }
      if (withHoles)
      {
        sb.Append(']');
      }
      return sb.ToString();
    }

    public static RubyArray PolygonToRubyArray(Loop polygon)
    {
      var rubyArray = new RubyArray(polygon.Vertices.Length);
      for (int i = 0; i < polygon.Vertices.Length; i++)
      {
        var v = polygon.Vertices[i];
        var s = polygon.SmoothMask[i];

        // Same layout as PolygonToRubyString, but as live objects: z is the double 0.0 and the
        // flag is the integer 1 or 0.
        var arr = new RubyArray(new object[] { v.x, v.y, 0.0, s ? 1 : 0 });

        rubyArray.Add(arr);

      }
      return rubyArray;
    }

    internal static RubyArray PathToRubyArray(this IEvaluatedPath path)
    {
      // The capacity of Length + 1 leaves room for the repeated first vertex of a closed path.
      var pathArray = new RubyArray(path.PathVertices.Length + 1);
      for (int i = 0; i < path.PathVertices.Length; i++)
      {
        pathArray.Add(GetArrayForVertex(path, i));
      }
      if (path.Closed)
      {
        // Closed paths are written with the first vertex appended again at the end, so the Ruby
        // array explicitly returns to its start.
        pathArray.Add(GetArrayForVertex(path, 0));
      }
      return pathArray;
    }

    private static RubyArray GetArrayForVertex(IEvaluatedPath path, int idx)
    {
      var v = path.PathVertices[idx];
      var s = path.SmoothMask[idx];

      return GetDoubleArrayForVertex(v, s);
    }

    private static RubyArray GetDoubleArrayForVertex(Vect3 v, bool s)
    {
      return new RubyArray(new object[] { v.x, v.y, v.z, s ? 1 : 0 });
    }

		/// <summary>
		/// Tries to split a contour ruby array into a contour and any holes it might contain.
		/// </summary>
		/// <param name="input">array to split</param>
		/// <param name="contour">resulting contour</param>
		/// <param name="holes">resulting holes</param>
		/// <returns>True if holes were split, false else.</returns>
		public static bool SplitContourAndHoles(RubyArray input, out RubyArray contour, out RubyArray holes)
    {
      // At depth 2, element 0 becomes the contour; otherwise the input itself is the contour and
      // holes is an empty array.
      if(ScriptUtils.GetArrayDepth(input) == 2) // this is a sub-array
      {
        contour = (RubyArray)input[0];
        holes = new RubyArray(input.Count -1);

				// Copies the elements from index 1 on, in order. For example, three elements give
				// one contour and two holes.
				for (int i = 0; i < input.Count - 1; i++)
				{
					holes.Add(input[i + 1]);
				}
        return true;
      }
			contour = input;
			holes = new RubyArray();
      return false;
    }

    /// <summary>
    /// Prepares a parameter array for command execution by first level resolution
    /// </summary>
    /// <param name="parameterArray">the parameter array to prepare</param>
    public static void PrepareParamArray(ref object[] parameterArray)
    {
      RubyArray rArr;
      // If the first argument converts to a RubyArray, the whole parameter array is replaced by
      // that array's elements, and any further arguments are dropped; for example { [1,2,3] }
      // becomes { 1, 2, 3 }. An empty array is left unchanged.
      if (parameterArray.Length != 0 && ArrayType.TryConvertToRubyArray(parameterArray[0], out rArr))
      {
        parameterArray = rArr.ToArray();
      }
    }

  }
}
