/*
 * Declares the view contract for a net component. It builds drawing elements shifted by a given
 * offset, and a flag marks whether they are for feedback drawing.
 */
using System;
using System.Drawing;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Rectangle = Welnevan.Math.Geometry.Rectangle;
using Welnevan.GridManager.CalculatedObjects.Dimensions;

namespace Welnevan.GridManager.ViewManagement.Views {
	#region Written interfaces

	public interface INetComponentView {
		VisualDrawingElement[] CreateOffsetedDrawingElements(double offset, bool feedback);
	}
	#endregion
}
