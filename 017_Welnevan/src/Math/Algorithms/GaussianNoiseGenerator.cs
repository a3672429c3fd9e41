/*
 * Produces normally distributed numbers with a chosen mean and standard deviation, applying the
 * Box–Muller transform to pairs of uniform draws from one Random. Move fills the shared pair _z
 * with two standard normal values. NextValue hands out the two halves on alternate calls, while
 * the vector methods use whole pairs and reset that alternation. The bounded overloads keep
 * resampling until the result falls inside the range.
 */
using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Algorithms
{
	public class GaussianNoiseGenerator
	{
		const double Tau = 2 * System.Math.PI;

		public GaussianNoiseGenerator(int seed, double mean = 0, double deviation = 1)
			: this(new Random(seed), mean, deviation)
		{
		}

		public GaussianNoiseGenerator(double mean = 0, double deviation = 1)
			: this(new Random(), mean, deviation)
		{
		}
		public GaussianNoiseGenerator(Random random, double mean = 0, double deviation = 1)
		{
			this.Random = random;
			Mean = mean;
			Deviation = deviation;
			// Lets NextVect2 add the mean to both components in a single vector addition.
			_meanVec = new Vect4(mean, mean, mean, mean);
		}

		public Random Random { get; private set; }
		public double Mean { get; private set; }
		public double Deviation { get; private set; }

		/// <summary>
		/// True after NextValue has returned _z.x, meaning _z.y is still waiting to be returned.
		/// </summary>
		bool _singleValFlag = false;
		Vect2 _z;
		Vect4 _meanVec;

		/// <summary>
		/// Always draws a fresh pair and uses both values, so the next NextValue draws a new pair
		/// instead of returning this pair's y.
		/// </summary>
		public Vect2 NextVect2()
		{
			Move();
			_singleValFlag = false;
			return _z * Deviation + _meanVec.XY;
		}

		public Vect2 NextVect2(Vect2 min, Vect2 max)
		{
			Vect2 res;
			do
			{
				res = NextVect2();
			} while (res.x < min.x || res.y < min.y || res.x > max.x || res.y > max.y);
			return res;
		}

		public Vect3 NextVect3()
		{
			var v = this.NextVect2();
			// NextValue runs right after the flag reset, so it draws a fresh pair and leaves that
			// pair's y cached for the next NextValue call.
			return new Vect3(v.x, v.y, this.NextValue());
		}

		public Vect4 NextVect4()
		{
			var v1 = this.NextVect2();
			var v2 = this.NextVect2();
			return new Vect4(v1.x, v1.y, v2.x, v2.y);
		}

		public Vect4 NextVect4(Vect4 min, Vect4 max)
		{
			var v1 = this.NextVect2(min.XY, max.XY);
			var v2 = this.NextVect2(min.ZW, max.ZW);
			return new Vect4(v1.x, v1.y, v2.x, v2.y);
		}

		public double NextValue(double min, double max)
		{
			double res;
			do
			{
				res = NextValue();
			} while (res < min || res > max);
			return res;
		}

		/// <summary>
		/// Example with mean 10 and deviation 2: if Move yields x = 0 and y = 1.177, the first call
		/// returns 10 and the second returns 12.354 without drawing again.
		/// </summary>
		public double NextValue()
		{
			_singleValFlag = !_singleValFlag;

			if (!_singleValFlag)
			{
				return _z.y * Deviation + Mean;
			}
			else
			{
				Move();
				return _z.x * Deviation + Mean;
			}
		}

		private void Move()
		{
			double u1, u2;
			do
			{
				u1 = Random.NextDouble();
				u2 = Random.NextDouble();
			} while (u1 <= double.Epsilon);

			// Example: u1 = 0.5 and u2 = 0.25 give radius sqrt(-2 ln 0.5) ≈ 1.177 and angle pi/2,
			// so x ≈ 0 and y ≈ 1.177.
			_z.x = System.Math.Sqrt(-2 * System.Math.Log(u1)) * System.Math.Cos(Tau * u2);
			_z.y = System.Math.Sqrt(-2 * System.Math.Log(u1)) * System.Math.Sin(Tau * u2);
		}
	}
}
