/*
 * Builds a random debug world matrix: the product of X, Y and Z rotations, each by an angle in [0,
 * π/2), multiplied by a translation whose components each lie in [0, 1).
 */
using System;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Utils
{
	public static class DebugTools
	{
		static Random rnd = new Random();
		static float RandomFloat(float scale = 1)
		{
			return (float) rnd.NextDouble() * scale;
		}
		public static Matrix4F GetRandomWorldMatrix(float maxDistance)
		{
			Matrix4F mRot = Matrix4F.CreateRotationX(RandomFloat(MathHelper.PiOver2))
				* Matrix4F.CreateRotationY(RandomFloat(MathHelper.PiOver2))
				* Matrix4F.CreateRotationZ(RandomFloat(MathHelper.PiOver2));
			Matrix4F mTransl = Matrix4F.CreateTranslation(RandomFloat(), RandomFloat(), RandomFloat());
			return mRot * mTransl;
		}
	}
}
