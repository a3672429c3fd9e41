/*
 * Strategy that returns a splitting plane for an oriented bounding box at a given tree level.
 */
using System;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.GeometryModeling.BVH
{
	public interface IOBBSplittingPlaneStrategy
	{
		Welnevan.Math.Geometry.Plane3 GetSplittingPlane(Welnevan.MathF.Geometry.OBB3 obb, int level);
	}
}
