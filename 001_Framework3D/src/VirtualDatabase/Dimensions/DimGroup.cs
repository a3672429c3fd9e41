/*
 * Gathers dimension segments and measures their extent in a local frame. GetBestCoordinateSystem
 * derives that frame from the first segment and world z; UpdateBoundingBox stores a transform and
 * grows bBox with every transformed segment end.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;

using RenviRen;

namespace Framework3D.VirtualDatabase.Dimensions
{
	public class DimGroup
	{
		public List<DimSegment> segments = new List<DimSegment>();
		public BBox bBox = new BBox();
		
		public void Add(DimSegment s)
		{
			segments.Add(s);
		}

		public Matrix4x4 GetBestCoordinateSystem()
		{
			// The x axis follows the first segment, so an empty group makes the indexer throw.
			Vect3 xAxis = segments[0].end - segments[0].start;
			xAxis.Normalize();

			Vect3 zAxis = new Vect3(0, 0, 1);

			Vect3 yAxis = Vect3.Cross(zAxis, -xAxis);

			Matrix4x4 m = Matrix4x4.CreateTransform(xAxis, yAxis, zAxis);
			return m;
		}

		private Matrix4x4 trans;

		public Matrix4x4 Trans
		{
			get
			{
				return trans;
			}
		}

		public void UpdateBoundingBox(Matrix4x4 t)
		{
			trans = t;
			// bBox is never reset here, so repeated calls keep growing the same box.
			foreach (DimSegment s in segments)
			{
				bBox.Increase(trans.AffineTransform(s.start));
				bBox.Increase(trans.AffineTransform(s.end));
			}
		}
	}
}
