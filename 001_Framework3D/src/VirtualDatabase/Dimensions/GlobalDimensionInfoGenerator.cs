/*
 * Produces up to three overall dimensions for a curtain-wall model from its axis-aligned bounding
 * box. Each dimension is a pair of box corners plus a direction: the first spans x along the
 * bottom edge, the second spans z at max.x, the third spans y at min.x. A dimension whose two
 * points coincide is left out.
 */
using System;

namespace Framework3D.VirtualDatabase.Dimensions
{
	public static class GlobalDimensionInfoGenerator
	{
		public static Kernel.dotnet.Framework.DimensionInfo generate(RenviRen.Structure.RenviRenWireframeModel wireframeModel)
		{
			Kernel.dotnet.Framework.DimensionInfo result = new Kernel.dotnet.Framework.DimensionInfo();


			Welnevan.Math.LinearAlgebra.Vect3 min;
			Welnevan.Math.LinearAlgebra.Vect3 max;

			ConstructionDimensionInfoGenerator.calulateCurtainWallBoundingBox(wireframeModel, out min, out max);

			Kernel.dotnet.Framework.DimensionInfoList dimX = new Kernel.dotnet.Framework.DimensionInfoList();
			Kernel.dotnet.Framework.DimensionInfoList dimY = new Kernel.dotnet.Framework.DimensionInfoList();
			Kernel.dotnet.Framework.DimensionInfoList dimZ = new Kernel.dotnet.Framework.DimensionInfoList();

			dimX.points.Add(min);
			dimX.points.Add(new Welnevan.Math.LinearAlgebra.Vect3() { x = max.x, y = min.y, z = min.z });
			// Direction -z for the x span, +x for the z span and -x for the y span below.
			dimX.direction = new Welnevan.Math.LinearAlgebra.Vect3() { x = 0, y = 0, z = -1 };

			dimY.points.Add(new Welnevan.Math.LinearAlgebra.Vect3() { x = max.x, y = min.y, z = min.z });
			dimY.points.Add(new Welnevan.Math.LinearAlgebra.Vect3() { x = max.x, y = min.y, z = max.z });
			dimY.direction = new Welnevan.Math.LinearAlgebra.Vect3() { x = 1, y = 0, z = 0 };

			dimZ.points.Add(min);
			dimZ.points.Add(new Welnevan.Math.LinearAlgebra.Vect3() { x = min.x, y = max.y, z = min.z });
			dimZ.direction = new Welnevan.Math.LinearAlgebra.Vect3() { x = -1, y = 0, z = 0 };

			// Zero-length spans are dropped, e.g. a model with max.z equal to min.z yields no
			// z-span entry, so the result can hold zero to three dimensions.
			if (Welnevan.Math.LinearAlgebra.Vect3.Distance(dimX.points[0], dimX.points[1]) > 0)
				result.dimensions.Add(dimX);

			if (Welnevan.Math.LinearAlgebra.Vect3.Distance(dimY.points[0], dimY.points[1]) > 0)
				result.dimensions.Add(dimY);

			if (Welnevan.Math.LinearAlgebra.Vect3.Distance(dimZ.points[0], dimZ.points[1]) > 0)
				result.dimensions.Add(dimZ);

			return result;
		}
	}
}
