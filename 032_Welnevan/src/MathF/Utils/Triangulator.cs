/*
 * Wraps a pointer-based triangulation routine: DefaultTriangulator pins the contour, hole and
 * Steiner point arrays, passes their addresses to TriangulatorImpl.Triangulate and returns the
 * integer indices it produces. Before pinning, each loop loses a trailing vertex that
 * approximately repeats its first one, and the trimmed sizes are summed into the reported vertex
 * count. An exception from that call is rethrown as TriangulationUtilsException carrying the input
 * vertices, and the other exception types hold data for diagnosing failed or out-of-range
 * triangulations.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Topology;
using Welnevan.Utils;

namespace Welnevan.MathF.Utils
{
	/// <summary>
	/// This exceeption is there to catch and provide more information about exceptions
	/// that occur while using the external polygon triangulation library - Poly2Tri
	/// </summary>
	public class TriangulationUtilsException : MathAlgorithmException
	{
		public ProfileShape Profile { get; }
		public Vect2[] ContourVertices { get; }
		public Vect2[][] HoleVertices { get; }
		public Vect2[] SteinerVertices { get; }
		public TriangulationUtilsException(Vect2[] contourVertices, Vect2[][] holeVertices, Vect2[] steinerVertices = null, Exception innerException = null)
			: base("Triangulation failed!", innerException)
		{
			ContourVertices = contourVertices;
			HoleVertices = holeVertices;
			SteinerVertices = steinerVertices;
		}
		/// <summary>
		/// Reads the contour and hole vertices from the profile's loops; SteinerVertices stays null
		/// on this path.
		/// </summary>
		public TriangulationUtilsException(ProfileShape profile, Exception innerException = null)
			: base("Unable to to triangulate a profile! It has probably a degenerate geometry!", innerException)
		{
			Profile = profile;
			ContourVertices = profile.Contour.Vertices;
			HoleVertices = profile.Holes.Select(h => h.Vertices).ToArray();
		}
	}

	public class TriangulationOutOfRangeException : MathAlgorithmException
	{
		public int[] Triangulation { get; }
		public int ErroneousVertexIndex { get; }
		public int MaxAllowedVertexIndex { get; }
		/// <summary>
		/// Keeps the offending index, the largest valid index and the whole index array together.
		/// </summary>
		public TriangulationOutOfRangeException(int[] triangulation, int erroneousVertexIndex, int maxAllowedVertexIndex, Exception innerException = null)
			: base($"A triangulation contains a vertex index ({erroneousVertexIndex}) that's out of bounds (max allowed index is {maxAllowedVertexIndex}). Did you triangulate before eliminating repeated first vertices in contour and hole loops?", innerException)
		{
			Triangulation = triangulation;
			ErroneousVertexIndex = erroneousVertexIndex;
			MaxAllowedVertexIndex = maxAllowedVertexIndex;
		}
	}

	/// <summary>
	/// Single-precision counterpart of TriangulationUtilsException for Vect2F input, without a
	/// profile constructor.
	/// </summary>
	public class TriangulationUtilsExceptionF : MathAlgorithmException
	{
		public Vect2F[] ContourVertices { get; }
		public Vect2F[][] HoleVertices { get; }
		public Vect2F[] SteinerVertices { get; }
		public TriangulationUtilsExceptionF(Vect2F[] contourVertices, Vect2F[][] holeVertices, Vect2F[] steinerVertices = null, Exception innerException = null) : base("Triangulation failed!", innerException)
		{
			ContourVertices = contourVertices;
			HoleVertices = holeVertices;
			SteinerVertices = steinerVertices;
		}
	}

	public class DefaultTriangulator : ITriangulator
	{
		private static ILog Log = Welnevan.Utils.Log.ForClass<DefaultTriangulator>(true);

		public bool DebugLogEnabled { get; set; }


		/// <summary>
		/// Used only to decide whether a loop's last vertex repeats its first.
		/// </summary>
		private ApproximateComparer _apx;

		public DefaultTriangulator(ref ApproximateComparer apx)
		{
			_apx = apx;
		}

		public DefaultTriangulator(ApproximateComparer apx)
		{
			_apx = apx;
		}

		/// <summary>
		/// Fills slot i of three parallel arrays: the loop's pinned address, its vertex count and
		/// the pinning handle that Triangulate frees later. When the first and last vertices match
		/// within tolerance, the loop is copied into an array one shorter, so the caller's array is
		/// left unchanged and the copy is what gets pinned. An empty array throws
		/// IndexOutOfRangeException at the first comparison.
		/// </summary>
		private unsafe void CreateVerticesData(Vect2[] array, int i, IntPtr[] data, int[] countData, GCHandle[] hData, ref int vertexCount)
		{
			if (_apx.Equals(array[0],array[array.Length - 1]))
			{
				Vect2[] newArr = new Vect2[array.Length - 1];
				Array.Copy(array, newArr, array.Length - 1);
				array = newArr;
			}
			// Counted after trimming: a closed square given as 5 vertices contributes 4 here and
			// to vertexCount.
			countData[i] = array.Length;
			vertexCount += array.Length;
			hData[i] = GCHandle.Alloc(array, GCHandleType.Pinned);
			data[i] = hData[i].AddrOfPinnedObject();
		}

		/// <summary>
		/// Performs the triangulation
		/// </summary>
		/// <param name="vertices">The outer boundary shape</param>
		/// <param name="holes">Holes contined within the outer boundary(each a polygon itself)</param>
		/// <param name="steinerVertices">arbitrary vertices that will also be triangulated</param>
		/// <param name="vertexCount">the final vertex count</param>
		/// <returns>An array with of integers indicating indices within the input <paramref name="vertices"/> </returns>
		/// <exception cref="System.IndexOutOfRangeException">When the boundary or a hole contains no vertices</exception>
		/// <exception cref="TriangulationUtilsException">When the triangulation fails</exception>
		public unsafe int[] Triangulate(Vect2[] vertices, Vect2[][] holes, Vect2[] steinerVertices, out int vertexCount)
		{
			// The profile exists only for logging and is built from the untrimmed input, with null
			// holes treated as none.
			if (DebugLogEnabled)
			{
				ProfileShape profile = new ProfileShape(false, new Loop(vertices, false), holes != null ? holes.Select(h => new Loop(h, false)).ToArray() : new Loop[0]);
				var msg = profile.ToString(System.Globalization.CultureInfo.InvariantCulture, true);
				Log.Debug("***************** Profile before triangulation *********************");
				Log.Debug(msg);
			}

			holes = holes != null ? holes : new Vect2[0][];
			// Slot 0 holds the contour and slot i+1 holds hole i, so each array is one longer than
			// the hole count.
			IntPtr[] dataArr = new IntPtr[holes.Length + 1];
			int[] countDataArr = new int[holes.Length + 1];
			GCHandle[] hDataArr = new GCHandle[holes.Length + 1];
			vertexCount = 0;

			CreateVerticesData(vertices, 0, dataArr, countDataArr, hDataArr, ref vertexCount);
			for (int i = 0; i < holes.Length; i++)
			{
				CreateVerticesData(holes[i], i + 1, dataArr, countDataArr, hDataArr, ref vertexCount);
			}
			GCHandle pData = GCHandle.Alloc(dataArr, GCHandleType.Pinned);
			GCHandle pCount = GCHandle.Alloc(countDataArr, GCHandleType.Pinned);
			// Steiner points are passed untrimmed and are not added to vertexCount.
			GCHandle pSteiner = GCHandle.Alloc(steinerVertices, GCHandleType.Pinned);

			try
			{
				// call the triangulation method
				return TriangulatorImpl.Triangulate(
					(double **)pData.AddrOfPinnedObject(), // array of pointers to individual polygons
					(int *)pCount.AddrOfPinnedObject(), // pointer to an int array where the polygon point counts are stored
					(double*)pSteiner.AddrOfPinnedObject(),  // additional center vertices
					steinerVertices.Length,
					holes.Length
				);
			} catch (Exception e) {
				// The exception keeps the caller's untrimmed arrays, not the trimmed copies that
				// were passed on.
				throw new TriangulationUtilsException(vertices, holes, steinerVertices, innerException: e);
			} finally
			{
				// Every handle is released whether the call returns or throws, so the arrays are
				// unpinned again.
				pData.Free();
				pCount.Free();
				pSteiner.Free();
				foreach (GCHandle h in hDataArr)
				{
					h.Free();
				}
			}
		}
	}
}
