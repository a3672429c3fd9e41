using Welnevan.GridManager;
using Welnevan.AWin.AppRest;
using Welnevan.AWin.AppRest.CalculationServices;
using Welnevan.AppFwExt;
using Welnevan.AppFwExt.CommandFoundation;
using Welnevan.AppFwExt.ApplicationServices;
using Welnevan.AppFwExt.ViewServices;
using Welnevan.Support;
using Welnevan.Support.Json;
using Welnevan.AppFwExt.NameManagement;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.AppFwExt.CommandFoundation.Undo;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ComponentManagement;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.AppFwExt.ProjectFramework.Configuration;

namespace Welnevan.GridManager.Configuration {
	#region BoxPlacement

	/// <summary>
	/// Undefined is 0, so a default-initialised field reads as not yet placed rather than as a
	/// side.
	/// </summary>
	public enum BoxPlacementType { Undefined = 0, LeftOrBottom = 1, RightOrTop = 2 }

	#endregion
}
