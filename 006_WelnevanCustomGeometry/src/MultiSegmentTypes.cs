/*
 * Declares an enum with two members, Distance and NumberOfCopies.
 */
namespace Welnevan.CustomGeometry
{
	public enum MultiSegmentTypes
	{
		Distance,
		NumberOfCopies
	}
}
