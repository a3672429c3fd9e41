/*
 * Serializable base class with virtual no-op defaults: a zero direction, no equal node, and empty
 * lock and transform methods that subclasses override.
 */
using System;
namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
	[Serializable]
	public class LockTree
	{
		public virtual Welnevan.Math.LinearAlgebra.Vect3 Direction()
		{
			return new Welnevan.Math.LinearAlgebra.Vect3(0, 0, 0);
		}

		public virtual void LockDimension(LockDimensionNode node, bool isLocked){}

		public virtual LockDimensionNode getEqualNode(LockDimensionNode node)
		{
			return null;
		}

		public virtual void HomogenTransform(Welnevan.Math.LinearAlgebra.Matrix4x4 matSource){}
		
	}
}
