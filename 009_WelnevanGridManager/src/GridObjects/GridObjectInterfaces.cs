/*
 * Defines the line classes of grid objects and the interface for an object placed at one position
 * along an orientation.
 */
using System;
using System.Drawing;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.Math.Geometry;
using Rectangle = Welnevan.Math.Geometry.Rectangle;

namespace Welnevan.GridManager.GridObjects {
	/// <summary>
	/// XNetComponent and Circ share the value of Movable, so they compare equal to it.
	/// </summary>
	public enum NCClass { Invisble = 0, Fixed = 1, Movable = 2,
		// The names the grid manager tools use for a movable line.
		XNetComponent = Movable, Circ = Movable }

	public interface IOneDimPositionObject {

		Orientation Orientation { get; }
		double      Position { get; }

	}
}
