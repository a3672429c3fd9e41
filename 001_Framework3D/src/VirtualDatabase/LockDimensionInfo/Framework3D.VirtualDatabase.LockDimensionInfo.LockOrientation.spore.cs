
/*
 * Gives a lock its orientation; LANDSCAPE and PORTRAIT alias Horizontal and Vertical.
 */
namespace Framework3D.VirtualDatabase.LockDimensionInfo {
	public enum LockOrientation {
		Undefined = -1, Horizontal = 0, Vertical = 1,
		LANDSCAPE = Horizontal, PORTRAIT = Vertical
	}
}
