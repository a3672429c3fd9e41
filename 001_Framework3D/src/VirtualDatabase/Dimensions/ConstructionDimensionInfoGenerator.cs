using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.dotnet.Framework;
using RenviRen.Structure;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Framework3D.VirtualDatabase.Dimensions
{
	/// <summary>
	/// The dimensions of a whole construction, in its bounding box: along the bottom front edge
	/// the widths between the nodes standing on it, along the right front edge the heights of the
	/// nodes on it, along the bottom left edge the depths of the nodes on it, each followed, one
	/// level further out, by the overall size when nodes divide it. An axis with no extent gets no
	/// dimension.
	/// </summary>
	public static class ConstructionDimensionInfoGenerator
	{
		private const double Tolerance = 1e-3;

		public static DimensionInfo generate(RenviRenWireframeModel wireframeModel)
		{
			DimensionInfo result = new DimensionInfo();
			calulateCurtainWallBoundingBox(wireframeModel, out Vect3 min, out Vect3 max);
			List<Vect3> nodes = wireframeModel.Verts.Select(v => v.Coords).ToList();

			// Widths: nodes on the bottom front edge, measured along X, drawn below it.
			AddChain(result, nodes.Where(p => Near(p.z, min.z) && Near(p.y, min.y)).Select(p => p.x),
				min.x, max.x, x => new Vect3(x, min.y, min.z), new Vect3(0, 0, -1));
			// Heights: nodes on the right front edge, measured along Z, drawn right of it.
			AddChain(result, nodes.Where(p => Near(p.x, max.x) && Near(p.y, min.y)).Select(p => p.z),
				min.z, max.z, z => new Vect3(max.x, min.y, z), new Vect3(1, 0, 0));
			// Depths: nodes on the bottom left edge, measured along Y, drawn left of it.
			AddChain(result, nodes.Where(p => Near(p.x, min.x) && Near(p.z, min.z)).Select(p => p.y),
				min.y, max.y, y => new Vect3(min.x, y, min.z), new Vect3(-1, 0, 0));
			return result;
		}

		/// <summary>
		/// The box around every node of the model; a model without nodes gives the origin twice.
		/// </summary>
		public static void calulateCurtainWallBoundingBox(RenviRenWireframeModel wireframeModel, out Vect3 min, out Vect3 max)
		{
			min = Vect3.Zero;
			max = Vect3.Zero;
			bool first = true;
			foreach (WireframeVertex vertex in wireframeModel.Verts)
			{
				Vect3 p = vertex.Coords;
				if (first)
				{
					min = max = p;
					first = false;
					continue;
				}
				min = new Vect3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vect3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		private static void AddChain(DimensionInfo result, IEnumerable<double> positions, double from, double to, Func<double, Vect3> point, Vect3 direction)
		{
			if (to - from <= Tolerance)
				return;
			List<double> stops = new List<double> { from };
			foreach (double position in positions.Where(p => p > from + Tolerance && p < to - Tolerance).OrderBy(p => p))
				if (position - stops[stops.Count - 1] > Tolerance)
					stops.Add(position);
			stops.Add(to);

			DimensionInfoList chain = new DimensionInfoList { direction = direction };
			chain.points.AddRange(stops.Select(point));
			result.dimensions.Add(chain);
			if (stops.Count > 2)
			{
				DimensionInfoList overall = new DimensionInfoList { direction = direction, OffsetLevel = 1 };
				overall.points.Add(point(from));
				overall.points.Add(point(to));
				result.dimensions.Add(overall);
			}
		}

		private static bool Near(double a, double b)
		{
			return Math.Abs(a - b) <= Tolerance;
		}
	}
}
