/*
 * Computes the cross-section of a symmetric two-sided roof block. It turns the gutter and ridge
 * roundings (a radius and an offset) into height deltas, which keep the wireframe (W) and
 * displayed (D) values of eave height, ridge height and depth linked. Both directions work on the
 * half profile, from the eave at x = 0 to the ridge at half depth. The FromW path keeps the W
 * values and derives the deltas from them; the FromD path finds the line tangent to both rounding
 * circles and reads the deltas off that line. The ridge result is stored in the symmetric ridge
 * data and then copied into the ridge data.
 */
using System;
using Welnevan.ParametricBlocks;
using Kernel.dotnet.Framework;
using Welnevan.Math.LinearAlgebra;


namespace Framework3D.Geometry.Blocks
{
	public class DoubleSlopeShape : SlopeShape
	{
		public DoubleSlopeShape(IHydroBlock b, ObjectParameter dp, BlockDimension d) : base(b,dp,d) { }

		/// <summary>
		/// Returns the slope of the half profile plus a right angle; for example, ridge 3, eave 2
		/// and depth 2 give atan(1) + π/2 = 3π/4.
		/// </summary>
		public override double SlopeAngle()
		{
			return Math.Atan((mRidgeHeightData.W - mEveHeightData.W) / (mDepth.W/2)) + Math.PI / 2;
		}

		public override void ComputeShapeFromW()
		{
			ComputeSymetricShapeFromW();
		}

		public override void ComputeSymetricShapeFromW()
		{
			var dvRidge = SymmetricRidge;
			var dvGutter = Gutter;

			// Depth deltas are taken before anything changes and written back at the end, with
			// depth W restored afterwards.
			Vect2 depthdeltas = mDepth.UpdateDeltas();
			// Unit direction of one slope, from eave to ridge over half the depth; for example,
			// half depth 4 and rise 3 give (0.8, 0.6).
			Vect2Dec dRidgeEave = new Vect2Dec((decimal)mDepth.W / 2.0m, (decimal)mSymmetricRidgeHeightData.W - (decimal)mEveHeightData.W);
			dRidgeEave.Normalize();
			// The perpendicular (y, -x) is scaled by the gutter radius, shifted by the gutter
			// offset, then projected back onto the slope at the same x. With radius 1 and zero
			// offset, the example gives (0.6, -0.8), then a projection of (0.6, 0.45), then a
			// delta of 1.25.
			Vect2Dec dNormal = new Vect2Dec(dRidgeEave.y,-dRidgeEave.x);
			dNormal *= (decimal)dvGutter.radius;
			dNormal -= new Vect2Dec(dvGutter.delta);
			Vect2Dec dProj = (dRidgeEave) * dNormal.x / dRidgeEave.x;
			dProj -= dNormal;
			// W is read before the delta is set and written back after it, so the stored W keeps
			// its prior value.
			double depth = mEveHeightData.W;
			mEveHeightData.DeltaRight = (double)dProj.y;
			mEveHeightData.W = depth;

			dNormal = new Vect2Dec(dRidgeEave.y, -dRidgeEave.x);
			dNormal *= (decimal)dvRidge.radius;
			dNormal -= new Vect2Dec(dvRidge.delta);
			dProj = (dRidgeEave) * dNormal.x / dRidgeEave.x;
			dProj -= dNormal;
			double depth2 = mSymmetricRidgeHeightData.W;
			mSymmetricRidgeHeightData.DeltaRight = (double)dProj.y;
			mSymmetricRidgeHeightData.W = depth2;
			// Both ridge records are kept identical in this shape.
			mRidgeHeightData.CopyFrom(mSymmetricRidgeHeightData);

			double depth3 = mDepth.W;
			mDepth.DeltaRight = depthdeltas.x;
			mDepth.DeltaLeft = depthdeltas.y;
			mDepth.W = depth3;
		}

		public override void ComputeShapeFromD()
		{
			ComputeSymmetricShapeFromD();
		}

		public override void ComputeSymmetricShapeFromD()
		{
			var dvB = SymmetricRidge;
			ComputeShapeFromD(ref dvB, ref mSymmetricRidgeHeightData);
			mRidgeHeightData.CopyFrom(mSymmetricRidgeHeightData);
        }

		private void ComputeShapeFromD(ref DoubleVect2 dvB, ref BlockDimensionData ridgeHeight)
		{
			var dvA = Gutter;

			// Depth W is reset from the wireframe depth before its deltas are taken.
			mDepth.W = WireframeDepth;
			Vect2 depthdeltas = mDepth.UpdateDeltas();

			decimal dHeight = (decimal)ridgeHeight.D - (decimal)EveHeight.D;

			// The base points are the eave at the origin and the ridge at half depth and the
			// displayed height difference; A and B are the rounding circle centres, shifted by
			// their offsets.
			Vect2Dec bA = new Vect2Dec(0.0m, 0.0m);
			Vect2Dec bB = new Vect2Dec((decimal)mDepth.W / 2.0m, dHeight);

			Vect2Dec A = bA + new Vect2Dec(dvA.delta);
			Vect2Dec B = bB + new Vect2Dec(dvB.delta);

			// The sign of the radius difference, with a dead band of 1e-7, selects which tangent
			// construction runs.
			decimal dR = (decimal)dvB.radius - (decimal)dvA.radius;

			if(dR > 0.0000001m)
			{
				decimal dDistance = (B - A).Length;

				// dBX works out to dR²/distance, so the unit offset has a component of
				// -dR/distance along A→B, which makes the shifted line touch both circles. The
				// square roots need the centre distance to be at least |dR|.
				decimal dAB = ExtendMath.Sqrt(dDistance * dDistance - dR * dR,0.000000000000000000000001m);
				decimal dAX = (dR * dAB) / dDistance;
				decimal dBX = ExtendMath.Sqrt(dR * dR - dAX * dAX, 0.000000000000000000000001m);

				Vect2Dec dvDirection = (B - A);
				dvDirection.Normalize();
				Vect2Dec dvNormalA = new Vect2Dec(-dvDirection.y, dvDirection.x);

				dvDirection *= -dBX;
				dvNormalA *= dAX;

				Vect2Dec dvV = dvDirection + dvNormalA;
				// An offset of near-zero length leaves every delta unchanged.
				if(ExtendMath.Abs(dvV.Length) > 0.0000001m)
				{
					dvV.Normalize();

					A += dvV * (decimal)dvA.radius;
					B += dvV * (decimal)dvB.radius;

					Vect2Dec dvRidgeEave = B - A;

					// The tangent line is followed back to the x of each base point; its height
					// there, minus the base height, gives the eave and ridge deltas.
					Vect2Dec dvEaveCylTarget = dvRidgeEave * ((bA - A).x / dvRidgeEave.x);
					Vect2Dec dvRidgeCylTarget = dvRidgeEave * ((bB - B).x / dvRidgeEave.x);

					decimal dEave = dvEaveCylTarget.y + A.y;
					decimal dRidge = dvRidgeCylTarget.y + (B.y - bB.y);

					mEveHeightData.DeltaRight = (double)dEave;
					ridgeHeight.DeltaRight = (double)dRidge;

					mDepth.DeltaRight = depthdeltas.x;
					mDepth.DeltaLeft = depthdeltas.y;
				}
			}
			else if(dR < -0.0000001m)
			{
				decimal dDistance = (B - A).Length;

				decimal dAB = ExtendMath.Sqrt(dDistance * dDistance - dR * dR, 0.000000000000000000000001m);
				// This builds the same tangent as above for a negative dR, with the roles swapped;
				// dAX again comes to dR²/distance.
				decimal dBX = -(dR * dAB) / dDistance;
				decimal dAX = ExtendMath.Sqrt(dR * dR - dBX * dBX, 0.000000000000000000000001m);

				Vect2Dec dvDirection = (B - A);
				dvDirection.Normalize();
				Vect2Dec dvNormalA = new Vect2Dec(-dvDirection.y, dvDirection.x);

				dvDirection *= dAX;
				dvNormalA *= dBX;

				Vect2Dec dvV = dvDirection + dvNormalA;
				if(ExtendMath.Abs(dvV.Length) > 0.0000001m)
				{
					dvV.Normalize();

					A += dvV * (decimal)dvA.radius;
					B += dvV * (decimal)dvB.radius;

					Vect2Dec dvRidgeEave = B - A;

					Vect2Dec dvEaveCylTarget = dvRidgeEave * ((bA - A).x / dvRidgeEave.x);
					Vect2Dec dvRidgeCylTarget = dvRidgeEave * ((bB - B).x / dvRidgeEave.x);

					decimal dEave = dvEaveCylTarget.y + A.y;
					decimal dRidge = dvRidgeCylTarget.y + (B.y - bB.y);

					mEveHeightData.DeltaRight = (double)dEave;
					ridgeHeight.DeltaRight = (double)dRidge;

					mDepth.DeltaRight = depthdeltas.x;
					mDepth.DeltaLeft = depthdeltas.y;
				}
			}
			else
			{
				// With equal radii, the tangent is the centre line shifted along its left
				// perpendicular. For centres (0,0) and (4,3) with radius 1, A becomes (-0.6, 0.8)
				// and B becomes (3.4, 3.8), and both deltas come to 1.25, matching the W path.
				Vect2Dec dvRidgeEave = B - A;
				dvRidgeEave.Normalize();
				dvRidgeEave = new Vect2Dec(-dvRidgeEave.y, dvRidgeEave.x);

				A += dvRidgeEave * (decimal)dvA.radius;
				B += dvRidgeEave * (decimal)dvB.radius;

				dvRidgeEave = B - A;

				Vect2Dec dvEaveCylTarget = dvRidgeEave * ((bA - A).x / dvRidgeEave.x);
				Vect2Dec dvRidgeCylTarget = dvRidgeEave * ((bB - B).x / dvRidgeEave.x);

				decimal dEave = dvEaveCylTarget.y + A.y;
				decimal dRidge = dvRidgeCylTarget.y + (B.y - bB.y);

				mEveHeightData.DeltaRight = (double)dEave;
				ridgeHeight.DeltaRight = (double)dRidge;

				mDepth.DeltaRight = depthdeltas.x;
				mDepth.DeltaLeft = depthdeltas.y;
			}
		}
	}
}
