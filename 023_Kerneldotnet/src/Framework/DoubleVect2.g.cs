using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
	public class DoubleVect2
	{
		public double radius;

		public Vect2 delta;

		public DoubleVect2(DoubleVect2 value)
		{
			radius = value.radius;
			delta = value.delta;
		}

		public DoubleVect2()
		{
			radius = 0.0;
			Vect2 vect = default(Vect2);
			delta = vect;
		}
	}
}
