/*
 * Enumerates distance measurement modes, numbered zero through five.
 */
namespace HDialogs
{
	internal enum DISTANCE_MODE : int
	{
		DM_HORIZONTAL = 0,
		DM_VERTICAL = 1,
		DM_NORMAL = 2,
		DM_ANGLE = 3,
		DM_RADIUS = 4,
		DM_DIAMETER = 5,
	}
}
