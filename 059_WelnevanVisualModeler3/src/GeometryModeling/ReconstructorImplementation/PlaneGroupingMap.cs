/*
 * Sorts triangles into plane groupings. Groupings are bucketed by unit normal, matched within the
 * angular tolerance, and inside a bucket they are told apart by plane offset using the distance
 * tolerance. After all triangles are placed, GetDisjunctPlaneGroupings returns the groupings
 * unchanged when no triangle sits in two of them; otherwise it returns a greedily merged set.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Utils.Collections;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	class PlaneGroupingMap
	{
		// VectorMap key: Normalized normal
		readonly VectorMap<Vect3, List<PlaneGrouping>> _map;

		ApproximateComparer _distApx;
		ApproximateComparer _polarApx;

		public PlaneGroupingMap(ApproximateComparer distApx, ApproximateComparer polarApx)
		{
			_distApx = distApx;
			_polarApx = polarApx;
			_map = new VectorMap<Vect3, List<PlaneGrouping>>(polarApx);
		}


		public PlaneGrouping GetPlaneGrouping(ref Vect3 v0, ref Vect3 v1, ref Vect3 v2, Polyhedron polyhedron)
		{
			Plane3 plane;
			// Returns null when the plane cannot be built within the distance tolerance; callers
			// treat null as a degenerate triangle.
			if (!Plane3.CreateRobust(ref v0, ref v1, ref v2, ref _distApx, out plane)) return null;

			if (_polarApx.IsZero(ref plane.Normal)) return null;

			// Keresés indexelt Map-ban
			List<PlaneGrouping> pgs;
			if (!_map.TryGetValue(plane.Normal, out pgs))
			{
				pgs = new List<PlaneGrouping>();
				_map[plane.Normal] = pgs;
			}
			
			// Each normal keeps a list because parallel planes share a normal and differ only in
			// D; the first grouping whose offset matches wins.
			PlaneGrouping planeGrouping = pgs.FirstOrDefault(pg => pg.MatchDistance(plane.D, ref _distApx));
			if (planeGrouping == null)
			{
				planeGrouping = new PlaneGrouping(ref plane, ref _distApx, polyhedron);
				pgs.Add(planeGrouping);
			}
			return planeGrouping;
		}

		/// <summary>
		/// Only the distance tolerance changes; the map keeps the angular tolerance it was built
		/// with.
		/// </summary>
		public void Clear(ApproximateComparer distApx)
		{
			_distApx = distApx;
			_map.Clear();
		}

		public IEnumerable<PlaneGrouping> OrderedPlaneGroupings
		{
			get 
			{
				return _map.Values
						.SelectMany(l => l, (l, pg) => new { l, pg })
						.OrderBy(a => a.pg.FirstTriangle)
						.Select(a => a.pg);
			}
		}

		IEnumerable<PlaneGrouping> PlaneGroupings
		{
			get 
			{
				return _map.Values.SelectMany(l => l, (l, pg) => pg);
			}
		}


		#region Disjunct grouping

		/// <summary>
		/// Walks the groupings by first triangle. Each one not yet absorbed is kept and tries
		/// TryUnite once with every later unabsorbed grouping; those that unite are marked and are
		/// neither kept nor tried again. Example: if A unites with C but not with B, the result is
		/// A and B.
		/// </summary>
		public IEnumerable<PlaneGrouping> GetFixedGroupings()
		{
			PlaneGrouping[] allGroupings = OrderedPlaneGroupings.ToArray();

			FastBitArray isDisjunct = new FastBitArray(allGroupings.Length);
			var joinedGroupings = new List<PlaneGrouping>();

			for (int i = 0; i < allGroupings.Length; ++i)
			{
				if (isDisjunct[i]) continue;

				PlaneGrouping pg = allGroupings[i];
				joinedGroupings.Add(pg);

				for (int innerIndex = i + 1; innerIndex < allGroupings.Length; ++innerIndex)
				{
					if (isDisjunct[innerIndex]) continue;

					PlaneGrouping innerPG = allGroupings[innerIndex];
					if (pg.TryUnite(innerPG))
					{
						isDisjunct[innerIndex] = true;
					}
				}
			}

			return joinedGroupings;
		}

		#endregion

		private bool CheckDisjunctivity(int triangleCount)
		{
			FastBitArray marks = new FastBitArray(triangleCount);
			foreach (var planeGrouping in PlaneGroupings)
			{
				foreach (int tri in planeGrouping.Triangles)
				{
					int mark = GeometryModelingUtils.TriangleIdx(tri);
					// Stops at the first triangle found in two groupings.
					if (marks[mark]) return false;
					marks[mark] = true;
				}
			}
			return true;
		}

		public IEnumerable<PlaneGrouping> GetDisjunctPlaneGroupings(int triangleCount)
		{
			if (CheckDisjunctivity(triangleCount)) return PlaneGroupings;
			return GetFixedGroupings();
		}
	}
}
