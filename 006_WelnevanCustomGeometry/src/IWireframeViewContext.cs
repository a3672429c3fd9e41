/*
 * Declares what a wireframe view needs from its context: a shared world group and a
 * scene-node-to-element lookup.
 */
using System.Collections.Generic;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.CustomGeometry
{
	public interface IWireframeViewContext
	{
		VisualGroup WireframeWorld { get; }

		IDictionary<VisualNode, Welnevan.Wireframe.WireframeElement> WireframeElementLookup { get; }
	}
}
