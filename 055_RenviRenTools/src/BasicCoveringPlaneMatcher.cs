using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Tools.GridManager;
using RenviRen.Tools.GridManager.CPMultiselection;

namespace RenviRen.Tools
{
	/// <summary>
	/// Pairs rebuilt covering planes with original ones by initial face id, then drops pairs whose
	/// normals differ by more than 5 degrees, unless the filtering below keeps them matched.
	/// </summary>
	internal class BasicCoveringPlaneMatcher
	{
		private static readonly ApproximateComparer _radialApx  =
			new ApproximateComparer(BaseMath.Deg2Rad(5));

		private readonly ApproximateComparer _heightCheckApx = RenviRenGridPolygonGroup.DefaultApx;

		private WireframeGroup _group;

		private CoveringPlane[] _originalPlanes;

		private Dictionary<CoveringPlane, CoveringPlane> _updatedToOriginal;

		private List<CoveringPlane> _differentNormals;

		private WireframeSkeleton _testSk;

		public BasicCoveringPlaneMatcher( WireframeGroup group, IEnumerable<CoveringPlane> originalPlanes )
		{
			_group = group;
			_originalPlanes = originalPlanes.ToArray();
		}

		private bool FilterDifferentNormals()
		{
			var filtered = new List<CoveringPlane>();

			foreach (var diffNormal in _differentNormals) {

				// Check if the planes in the beginning of the diffNormals list are predominantly surrounded by diffNormals planes as well
				// coupled with the fact that surrounding planes are horizontal is a weakly good indicator that this is building roof.
				// While imprecise this is meant to locate hiped roof peaks(which probably differ in normals and are isloated again in normals)
				// and faulty gableroofs in the path of the normals comparisson.
				var surroundingPlanes = _testSk
						.GetSkeletonFace(diffNormal)
						.NeighbourFaces
						.Select(n=>n.CoveringPlane)
						.ToArray();

				// Counts neighbours whose normals did not change, despite the variable name.
				var diffNormalSurroundingPlanes = surroundingPlanes.Count(n => !_differentNormals.Contains(n));

				// Roof planes are dropped from the changed set when they have at least one
				// unchanged neighbour, other planes need two; the threshold never exceeds the
				// number of neighbours, so a plane without neighbours stays in the set.
				var threshold = (RenviRenGridManagerUtils.GetClassificaiton(diffNormal) == CPClassification.Roof ? 1 : 2);
				threshold = Math.Min(threshold, surroundingPlanes.Length);

				if (diffNormalSurroundingPlanes < threshold)
					{
						filtered.Add(diffNormal);
					}
			}

			// True while the set still shrinks; the caller repeats until a pass removes nothing.
			var result = _differentNormals.Count != filtered.Count;

			_differentNormals = filtered;

			return result;
		}

		public Dictionary<CoveringPlane, CoveringPlane> GetMatchingCoveringPlanes()
		{
			_updatedToOriginal = new Dictionary<CoveringPlane, CoveringPlane>();

			foreach (var updatedCp in _group.CoveringPlanes)
			{
				// Only the first original with the same initial id is used; updated planes without
				// one stay unmatched.
				var originalCp = _originalPlanes.FirstOrDefault(cp => cp.InitialFaceId == updatedCp.InitialFaceId);

				if(originalCp!=null)
				{
					_updatedToOriginal[updatedCp]=originalCp;
				}
			}
			
			_differentNormals = _updatedToOriginal
				.Where(kv => !_radialApx.SameNormals(kv.Key.Normal, kv.Value.Normal))
				.Select(kv => kv.Key)
				.ToList();
			

			// The skeleton is built on the rebuilt group, so neighbours are those of the new
			// planes.
			_testSk = new WireframeSkeleton(_group);

			while (FilterDifferentNormals())
			{
			}

			foreach (var diffNormal in _differentNormals)
			{
				_updatedToOriginal.Remove(diffNormal);
			}

			// Key is the new plane, value is the original plane.
			return _updatedToOriginal;
		}
	}
}
