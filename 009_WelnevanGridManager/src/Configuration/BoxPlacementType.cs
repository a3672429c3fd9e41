using Welnevan.GridManager;
using Welnevan.AppFwExt;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.CalculatedObjects;

namespace Welnevan.GridManager.Configuration {
	#region BoxPlacement

	/// <summary>
	/// Undefined is 0, so a default-initialised field reads as not yet placed rather than as a
	/// side.
	/// </summary>
	public enum BoxPlacementType {
		Undefined = 0, LeftOrBottom = 1, RightOrTop = 2,
		// The names the RenviRen grid managers use (054).
		INSIDE = LeftOrBottom, MARGIN = RightOrTop, Positive = RightOrTop,
		// The names the framework editor's face division uses (002).
		Above = RightOrTop, Below = LeftOrBottom
	}

	#endregion
}
