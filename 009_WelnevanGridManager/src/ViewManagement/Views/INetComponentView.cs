using System;
using System.Drawing;
using Welnevan.AppFwExt.ApplicationServices;
using Welnevan.AppFwExt.NetServices;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.AppFwExt.ProjectFramework.NameManagement;
using CornerNetArchitecture;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.GridObjects.Network;
using Welnevan.GridManager.ViewManagement.Managers;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Support;
using Rectangle = Welnevan.Math.Geometry.Rectangle;
using HDef = Welnevan.GridManager.Configuration.GridObjectsHandlingDefaultsProvider;
using Welnevan.GridManager.Commands.Chaining;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.GridObjects.Network.NodeConnecting;

namespace Welnevan.GridManager.ViewManagement.Views {
	#region Written interfaces

	public interface INetComponentView {
		/// <summary>
		/// Creates drawing elements moved by the given offset; feedback selects the variant drawn
		/// while an edit is in progress.
		/// </summary>
		VisualDrawingElement[] CreateOffsetedDrawingElements(double offset, bool feedback);
	}
	#endregion
}
