/*
 * Finds pairs of regions from two collections that have approximately the same shape and position.
 * Each region gets an integer key from its center, scaled by the comparer's tolerance, and both
 * lists are sorted by that key. A merge walk then pairs entries with equal keys and checks them by
 * area, center and vertex geometry. Regions whose centers round into different key cells are never
 * compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.Math.Algorithms.InternalClasses;
using Welnevan.Math.LinearAlgebra;
using System.Security.Permissions;

namespace Welnevan.Math.Algorithms
{
	public class RegionUtil
	{
		private ApproximateComparer _apx;

		private readonly double _xMultiplicator;
		private readonly double _yMultiplicator;

		public RegionUtil(ApproximateComparer apx, AABB2 workingArea)
		{
			this._apx = apx;
			_xMultiplicator = 1 / apx.Eps;
			// The y scale is the x scale times width divided by the tolerance, so one y step spans
			// every x cell across the working area and the keys order regions row by row.
			_yMultiplicator = _xMultiplicator * _xMultiplicator * workingArea.Width;
		}

		private long GetRegionKey<TRegion>(TRegion region) where TRegion : IRegion2Properties
		{
			var multiplicatedCenter = region.Center;
			multiplicatedCenter.x *= _xMultiplicator;
			multiplicatedCenter.y *= _yMultiplicator;
			// Example: a tolerance of 0.01 and a width of 100 give scales 100 and 1,000,000, so
			// the center (1.234, 2.5) becomes 123.4 + 2,500,000, which Convert.ToInt64 rounds to
			// 2500123.
			return Convert.ToInt64(multiplicatedCenter.x + multiplicatedCenter.y);
		}

		public TRegion[] SortByCenter<TRegion>(IEnumerable<TRegion> regions, out long[] keys) where TRegion : IRegion2Properties
		{
			var result = regions.ToArray();
			keys = new long[result.Length];
			for (int i = 0; i < result.Length; i++)
				keys[i] = GetRegionKey(result[i]);

			// Sorts the regions in step with their keys, so keys[i] stays the key of result[i].
			Array.Sort(keys, result);
			return result;
		}

		public TRegion[] SortByCenter<TRegion>(IEnumerable<TRegion> regions) where TRegion : IRegion2Properties
		{
			long[] keys;
			return SortByCenter(regions, out keys);
		}

		/// <summary>
		/// Collects pairs of regions that are geometrically equal.
		/// </summary>
		public IEnumerable<Tuple<TRegion1, TRegion2>> CollectGeometricallyEqualRegionPairs<TRegion1, TRegion2>(IEnumerable<TRegion1> regions1, IEnumerable<TRegion2> regions2)
					where TRegion1 : IRegion2, IRegion2Properties
					where TRegion2 : IRegion2, IRegion2Properties
		{
			long[] keys1;
			var r1 = this.SortByCenter(regions1, out keys1); ;

			long[] keys2;
			var r2 = this.SortByCenter(regions2, out keys2);

			int i1 = 0;
			int i2 = 0;
			while (i1 < r1.Length && i2 < r2.Length)
			{
				var k1 = keys1[i1];
				var k2 = keys2[i2];

				// Equal keys move both sides forward by one, so each region is tested against at
				// most one partner with the same key.
				if (k1 == k2)
				{
					var r = r1[i1];
					var r0 = r2[i2];

					if (_apx.Equals(r.Area, r0.Area) &&
						_apx.Equals(r.Center, r0.Center) &&
						GeometryUtils.EqualRegionsByVertexGeometry(r, r0, ref _apx))
					{
						yield return Tuple.Create(r, r0);
					}

					i1++;
					i2++;
				}
				else
				{
					// Otherwise the side with the smaller key moves forward, as in a merge of two
					// sorted lists.
					if (k1 < k2)
						i1++;
					else
						i2++;
				}
			}
		}
	}
}
