/*
 * Kinds of change a collection can report: addition, removal, update and clear.
 */
namespace Welnevan.Collections
{
	public enum ColleciontModificationType
	{
		Addition,
		Removal,
		Update,
		Clear,
	}
}
