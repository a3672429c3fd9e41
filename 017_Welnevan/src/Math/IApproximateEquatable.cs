/*
 * Approximate equality, with or without an explicit comparer passed by reference.
 */
namespace Welnevan.Math
{
	public interface IApproximateEquatable<in T>
	{
		bool ApproximateEquals(T other);

		bool ApproximateEquals(T other, ref ApproximateComparer apx);
	}
}
